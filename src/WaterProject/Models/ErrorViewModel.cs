/*
 * View model that carries a single request identifier for error rendering.
 */
namespace WaterProject.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }
    }
}
