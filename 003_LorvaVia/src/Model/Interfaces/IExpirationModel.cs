/*
 * Contract requiring a settable DateTime property named GetDate.
 */
using System;

namespace LorvaVia.Model.Interfaces
{
    public interface IExpirationModel
    {
        DateTime GetDate { get; set; }
    }
}
