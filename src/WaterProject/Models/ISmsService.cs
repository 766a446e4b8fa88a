using System.Threading.Tasks;
using WaterProject.Models;

namespace WaterProject.Models
{
    public interface ISmsService
    {
        Task<string> SendSmsAsync(string message, string phoneNumber, string sender);
    }
}
