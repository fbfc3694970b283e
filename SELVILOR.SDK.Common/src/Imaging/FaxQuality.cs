namespace SELVILOR.SDK.Common.Imaging
{
    //Vertical fax resolution: Normal 98 lines per inch, Fine 196 (both 204 dots per inch across)
    public enum FaxQuality
    {
        Normal,
        Fine
    }
}
