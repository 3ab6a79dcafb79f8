/*
 * Base class for list items that hold a facility and item codes, hide the complaint checkbox once
 * jizReklamovano is set, and supply virtual display getters for subclasses to override.
 */
using System;
using LorvaVia.Model.Interfaces;

namespace LorvaVia.Model.Base
{
    public class BaseOsobniUcetItem : BaseModel, IReadOnlyModel
    {
        private bool _isComplaintCheckboxChecked;

        public string icz { get; set; }
        public string nazevZarizeni { get; set; }
        public string nazevLP { get; set; }
        public string kodLp { get; set; }
        public bool jizReklamovano { get; set; }

        public bool IsComplaintCheckboxVisible => !jizReklamovano;

        /// <summary>
        /// Only this property raises change notification; the others are plain auto-properties.
        /// </summary>
        public bool IsComplaintCheckboxChecked
        {
            get { return _isComplaintCheckboxChecked; }
            set
            {
                _isComplaintCheckboxChecked = value;
                OnPropertyChanged(nameof(IsComplaintCheckboxChecked));
            }
        }

        /// <summary>
        /// By default the title is the facility name, the description is icz, the date is
        /// DateTime.MinValue and the amount is zero; ZapocitatelnyRP overrides the description.
        /// </summary>
        public virtual string GetTitle => nazevZarizeni;
        public virtual string GetDescription => icz;
        public virtual DateTime GetDatum => DateTime.MinValue;
        public virtual decimal GetCastka => decimal.Zero;
        /// <summary>
        /// True where the record names a procedure or a medicine (GetPopisZaznamu).
        /// </summary>
        public virtual bool IsNameOfProcedure => false;

        /// <summary>
        /// Items start enabled.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
    }
}
