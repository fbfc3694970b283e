namespace SELVILOR.SDK.Common
{
    /// <summary>
    /// Sign-in for one request: a username and password, or an API key.
    /// </summary>
    public class Credential
    {
        public Credential(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public Credential(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string Username { get; }
        public string Password { get; }
        public string ApiKey { get; }
    }
}
