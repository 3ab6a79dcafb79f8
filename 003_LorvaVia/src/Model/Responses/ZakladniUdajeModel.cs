/*
 * Basic personal data response, with its nested address and legal representative types, all built
 * on BaseResult. JSON keys map onto English-named properties. FullName and the representative
 * flags are computed each time they are read. Adress reformats its postal code when it is set, and
 * returns the city as the street when the street is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using LorvaVia.Model.Responses;

namespace LorvaVia.Model.Responses
{
    public class ZakladniUdajeModel : BaseResult
    {
        [JsonProperty("jmeno")]
        public string Name { get; set; }
        [JsonProperty("prijmeni")]
        public string Surname { get; set; }
        [JsonProperty("ehic")]
        public string EHICNumber { get; set; }
        [JsonProperty("cisloPojistence")]
        public string InsuranceNumber { get; set; }
        [JsonProperty("telefon")]
        public string PhoneNumber { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("datovaSchranka")]
        public string DataBox { get; set; }
        [JsonProperty("bankovniSpojeni")]
        public string BankAccountNumber { get; set; }
        [JsonProperty("ztotoznen")]
        public Boolean RegistryIdentified { get; set; }
        [JsonProperty("insolvence")]
        public Boolean Insolvency { get; set; }
        [JsonProperty("platebniKategorie")]
        public string PayCategory { get; set; }
        [JsonProperty("jeClenemBenefitu")]
        public Boolean BenefitMember { get; set; }
        [JsonProperty("adresaProDorucovani")]
        public Adress DeliveryAdress { get; set; }
        [JsonProperty("adresaPobytu")]
        public Adress Adress { get; set; }
        /// <summary>
        /// Created up front, so a response without "zakonniZastupci" still gives an empty list and
        /// HasLegalRepresentatives returns false.
        /// </summary>
        [JsonProperty("zakonniZastupci")]
        public List<LegalRepresentative> LegalRepresentatives { get; set; } = new List<LegalRepresentative>();

        /// <summary>
        /// A null part leaves a stray space: with Name set and Surname null, the result is the name
        /// followed by a space.
        /// </summary>
        public string FullName => $"{Name} {Surname}";

        public bool HasLegalRepresentatives => LegalRepresentatives.Any();
        public bool HasNotLegalRepresentatives => !HasLegalRepresentatives;
    }

    public class Adress : BaseResult
    {
        private string _street = string.Empty;
        [JsonProperty("obec")]
        public string City { get; set; }
        [JsonProperty("ulice")]
        public string Street
        {
            // A blank street returns City instead, so with ulice "" and obec set, the street line
            // shows the municipality. The stored _street itself is unchanged.
            get { return string.IsNullOrWhiteSpace(_street) ? City : _street; }
            set { _street = value; }
        }
        [JsonProperty("cisloPopisneOrientacni")]
        public string HouseNumber { get; set; }

        private string _zipcode = "";

        [JsonProperty("psc")]
        public string ZipCode
        {
            get => _zipcode;
            set
            {
                // "12345" becomes "123 45". A value that does not parse leaves the previous value
                // in place, which is "" at first. This includes null and an already formatted "123
                // 45", because of the inner space.
                if (int.TryParse(value, out int val))
                    _zipcode = $"{val:### ##}";
            }
        }

    }

    public class LegalRepresentative : BaseResult
    {
        [JsonProperty("jmeno")]
        public string Name { get; set; }
        [JsonProperty("prijmeni")]
        public string Surname { get; set; }
        [JsonProperty("datumNarozeni")]
        public string BirthDate { get; set; }
        [JsonProperty("cisloPojistence")]
        public string InsuranceNumber { get; set; }

        /// <summary>
        /// Shows the name, surname and insurance number, for example "A B, 123". Null parts print
        /// as empty.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} {Surname}, {InsuranceNumber}";
        }
    }
}
