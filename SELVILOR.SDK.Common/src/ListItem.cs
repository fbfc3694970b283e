namespace SELVILOR.SDK.Common
{
    //! An item for a list or combo box: the object and the text shown for it
    //! (bind with DisplayMember = "DisplayText").
    public class ListItem<T>
    {
        public ListItem(T item, string displayText)
        {
            Item = item;
            DisplayText = displayText;
        }

        public T Item { get; private set; }

        public string DisplayText { get; set; }
    }
}
