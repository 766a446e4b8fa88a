/*
 * Client login form input, which requires only the national ID.
 */
using System.ComponentModel.DataAnnotations;

namespace WaterProject.Models
{
    public class IdentityFormUSerDTO
    {
        [Required(ErrorMessage = "رقم الهوية مطلوب.")]
        public string NationalId { get; set; }
    }
}
