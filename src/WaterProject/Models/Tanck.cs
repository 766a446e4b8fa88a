/*
 * Tank row with a generated Id and a name that the form requires.
 */
using System.ComponentModel.DataAnnotations;

namespace WaterProject.Models
{
    public class Tanck
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "اسم الخزان مطلوب.")]
        public string Name { get; set; }
    }
}
