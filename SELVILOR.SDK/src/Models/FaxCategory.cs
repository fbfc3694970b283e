/*
 * A fax category with its name, tag text, prompt, industry and flags. Copy returns a
 * field-for-field duplicate, so fields on the copy can be reassigned without touching the
 * original.
 */
using System;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class FaxCategory
    {
        public Guid Id;
        public string Name;
        public string TagText;
        public string Prompt;
        public bool IsTemplate;
        public bool IsAiEnabled;
        public bool IsDefault;
        public CategoryIndustry Industry;

        public FaxCategory()
        {

        }
        public FaxCategory Copy()
        {
            return new FaxCategory
            {
                Id = this.Id,
                Name = this.Name,
                TagText = this.TagText,
                Prompt = this.Prompt,
                IsTemplate = this.IsTemplate,
                IsAiEnabled = this.IsAiEnabled,
                IsDefault = this.IsDefault,
                Industry = this.Industry
            };
        }
    }
}
