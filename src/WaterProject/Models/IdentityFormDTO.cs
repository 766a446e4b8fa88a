/*
 * Admin login form input. National ID and password are both required, and each has its own
 * validation message.
 */
using System.ComponentModel.DataAnnotations;

namespace WaterProject.Models
{
    public class IdentityFormDTO
    {
        [Required(ErrorMessage = "رقم الهوية مطلوب.")]
        public string NationalId { get; set; }

        [Required(ErrorMessage = "كلمة المرور مطلوبة.")]
        public string Password { get; set; }
    }
}
