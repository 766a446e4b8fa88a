/*
 * Admin account record keyed by national ID, holding a password and a role string.
 */
using System.ComponentModel.DataAnnotations;

namespace WaterProject.Models
{
    public class IdentityForm
    {
        [Key]
        public string NationalId { get; set; }
        public string Password { get; set; }
        public string Role { get; set; }
    }
}
