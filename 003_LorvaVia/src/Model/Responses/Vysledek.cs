/*
 * Service result pair. BaseResult's vysledek setter casts kod to ErrorCode and copies text.
 */
namespace LorvaVia.Model.Responses
{
    public class Vysledek
    {
        public int kod { get; set; }
        public string text { get; set; }

        public Vysledek()
        {
            this.kod = (int)ErrorCode.Default;
            this.text = string.Empty;
        }
    }
}
