// Stand-in for DevExpress.Maui.Core.Internal.BPRegistrar<T> (NuGet DevExpress.Maui.Core): creates
// bindable properties owned by T whose callbacks receive the owner typed as T.
namespace DevExpress.Maui.Core.Internal {
    public class BPRegistrar<T> where T : BindableObject {
        public BindableProperty Create<TValue>(string name, TValue defaultValue,
            Action<T, TValue, TValue> changed = null,
            Func<T, TValue, TValue> coerce = null,
            Func<T, TValue, bool> validate = null,
            BindingMode mode = BindingMode.OneWay) {
            return BindableProperty.Create(name, typeof(TValue), typeof(T), defaultValue, mode,
                validateValue: validate == null ? null : (b, v) => validate((T)b, (TValue)v),
                propertyChanged: changed == null ? null : (b, ov, nv) => changed((T)b, (TValue)ov, (TValue)nv),
                coerceValue: coerce == null ? null : (b, v) => coerce((T)b, (TValue)v));
        }
    }
}
