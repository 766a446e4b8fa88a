/*
 * JSON body of a rating submission: the client's national ID and one entry per answered question,
 * each with a star count and a note.
 */
using System.Collections.Generic;

namespace WaterProject.Models
{
    public class RatingsInputDTO
    {
        public string NationalId { get; set; }
        public List<RatingDTO> Ratings { get; set; }
    }

    public class RatingDTO
    {
        public int QuestionId { get; set; }
        public int RateOfStar { get; set; }
        public string Note { get; set; }
    }
}
