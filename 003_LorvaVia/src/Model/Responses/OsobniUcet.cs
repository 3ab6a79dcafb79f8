/*
 * Carries one response: a BaseResult status together with nullable lists of DtoModel records and a
 * single ZapocitaneRpaDoplatky value, each of which may be left null.
 */
namespace LorvaVia.Model.Responses
{
	public class OsobniUcet: BaseResult
	{
		public OsobniUcet() { }
		/// <summary>
		/// Builds an error response by handing code and text to BaseResult; no property has an
		/// initializer, so every list stays null.
		/// </summary>
		public OsobniUcet(ErrorCode code, string text) : base(code, text) { }

		public List<DtoModel.Hospitalizace>? hospitalizace { get; set; }
		public List<DtoModel.AmbulanceDoprava>? ambulanceDoprava { get; set; }
		public List<DtoModel.LecivePripravky>? lecivePripravky { get; set; }
		public List<DtoModel.Leky>? leky { get; set; }
		public List<DtoModel.Lazne>? lazne { get; set; }
		public List<DtoModel.PeceVZahranici>? peceZahranici { get; set; }
		public List<DtoModel.Refundance>? refundace { get; set; }
		public List<DtoModel.Kapitace>? kapitace { get; set; }
		public DtoModel.ZapocitaneRpaDoplatky? zapocitatelneRPAPoplatky { get; set; }
	}
}
