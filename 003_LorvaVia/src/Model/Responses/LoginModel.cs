/*
 * Login response with tokens and expiries kept as strings, plus the list of represented persons.
 * The constructor sets every string to "" and the list to empty, so keys absent from the response
 * leave no nulls.
 */
using System.Collections.Generic;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.Responses
{
    public class LoginModel : BaseResult
    {
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
        public string accessExpire { get; set; }
        public string refreshExpire { get; set; }
        /// <summary>
        /// List of entrusted persons
        /// </summary>
        public IList<Zastup> zastupovanaOsoba { get; set; }

        public LoginModel()
        {
            accessToken = "";
            accessExpire = "";
            refreshToken = "";
            refreshExpire = "";
            zastupovanaOsoba = new List<Zastup>();
        }
    }
}
