/*
 * One stored answer to a question. ClintId holds the client's national ID, alongside the star
 * rating, the comment and the submission time.
 */
using System;

namespace WaterProject.Models
{
    public class UserAnswer
    {
        public int Id { get; set; }
        public string ClintId { get; set; }
        public int QuestionId { get; set; }
        public int StarRating { get; set; }
        public string Comment { get; set; }
        public DateTime SubmittedAt { get; set; }
    }
}
