namespace SELVILOR.SDK.Common.Imaging
{
    //Auto keeps each page's own size; Letter and A4 fit the page to that paper at fax width
    public enum PaperSize
    {
        Auto,
        Letter,
        A4
    }
}
