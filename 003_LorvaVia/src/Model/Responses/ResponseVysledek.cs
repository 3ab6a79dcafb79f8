namespace LorvaVia.Model.Responses
{
    /// <summary>
    /// Base result, for simple response.
    /// </summary>
    public class ResponseVysledek : BaseResult
    {

    }
}
