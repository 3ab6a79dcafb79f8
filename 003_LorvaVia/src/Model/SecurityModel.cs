/*
 * Immutable menu entry for an authorization method. All three properties are set only in the
 * constructor, and Visible defaults to true.
 */
using LorvaVia.Properties;

namespace LorvaVia.Model;

public class SecurityModel
{
    public string TitleMenu { get; }
    public Const.AuthorizationMethod Method { get; }
    public bool Visible { get; }

    public SecurityModel(string title, Const.AuthorizationMethod method, bool visible = true)
    {
        this.TitleMenu = title;
        this.Method = method;
        this.Visible = visible;
    }
}
