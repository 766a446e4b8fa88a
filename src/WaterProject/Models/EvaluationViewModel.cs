/*
 * Form input for a questionnaire: a required title, plus question texts bound from indexed fields
 * such as Questions[0] and Questions[1].
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WaterProject.Models
{
    public class EvaluationViewModel
    {
        [Required(ErrorMessage = "عنوان التقييم مطلوب.")]
        public string Title { get; set; }
        public List<string> Questions { get; set; }
    }
}
