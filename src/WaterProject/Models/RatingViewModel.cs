/*
 * Rating page data: the questionnaires to show and the national ID of the client doing the rating.
 */
using System.Collections.Generic;

namespace WaterProject.Models
{
    public class RatingViewModel
    {
        public List<Evaluation> Evaluations { get; set; }
        public string NationalId { get; set; }
    }
}
