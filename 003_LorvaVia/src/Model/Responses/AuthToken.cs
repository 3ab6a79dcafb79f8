/*
 * Holds the access and refresh tokens with their expiry values. Either constructor leaves no null
 * strings, and a missing or unreadable expiry becomes 0.
 */
namespace LorvaVia.Model.Responses
{
    public class AuthToken : BaseResult
    {

        /// <summary>
        /// Access token.
        /// </summary>
        public string accessToken { get; set; }

        /// <summary>
        /// Refresh token.
        /// </summary>
        public string refreshToken { get; set; }        

        /// <summary>
        /// Access token expiration.
        /// </summary>
        public int accessExpire { get; set; }

        /// <summary>
        /// Refresh token expiration.
        /// </summary>
        public int refreshExpire { get; set; }

        /// <summary>
        /// Empty state with "" tokens and zero expiries; Users() starts its not-logged-in model
        /// with this.
        /// </summary>
        public AuthToken()
        {
            this.accessToken = "";
            this.refreshToken = "";
            this.accessExpire = 0;
            this.refreshExpire = 0;
        }

        /// <summary>
        /// Takes the expiries as strings, the form in which LoginModel holds them. int.TryParse
        /// turns "3600" into 3600, while null, "" or "abc" all give 0. A null token becomes "".
        /// </summary>
        public AuthToken(string accessToken, string refreshToken, string accessExpire, string refreshExpire)
        {
            this.accessToken = accessToken ?? "";
            if (int.TryParse(accessExpire, out int acc))
            {
                this.accessExpire = acc;
            }
            else
            {
                this.accessExpire = 0;
            }
            this.refreshToken = refreshToken ?? "";
            if (int.TryParse(refreshExpire, out int refr))
            {
                this.refreshExpire = refr;
            }
            else
            {
                this.refreshExpire = 0;
            }
        }

    }


}
