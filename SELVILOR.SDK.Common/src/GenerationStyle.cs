namespace SELVILOR.SDK.Common
{
    //! Character set for StringHelper.GenerateRandomString
    public enum GenerationStyle
    {
        //! letters a-z and A-Z
        Alpha,
        //! letters and digits
        AlphaNumeric
    }
}
