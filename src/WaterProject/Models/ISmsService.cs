/*
 * Contract for asynchronously sending one SMS text to a phone number.
 */
using System.Threading.Tasks;

namespace WaterProject.Models
{
    public interface ISmsService
    {
        Task<string> SendSmsAsync(string message, string phoneNumber, string sender);
    }
}
