/*
 * Contract adding a DenikUdalost appointment, returning a string, and deleting one asynchronously.
 */
using System.Threading.Tasks;
using LorvaVia.Model.DBModel;

namespace LorvaVia.DependencyService
{
    public interface ICalendar
    {
        string AddAppointment(DenikUdalost udalost);
        Task DeleteAppointment(DenikUdalost udalost);
    }
}
