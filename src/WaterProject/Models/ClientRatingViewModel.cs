/*
 * Flat report row that joins a client's name and national ID with a question's text and the stored
 * star rating, comment and time.
 */
using System;

namespace WaterProject.Models
{
    public class ClientRatingViewModel
    {
        public string ClientName { get; set; }
        public string NationalId { get; set; }
        public string QuestionText { get; set; }
        public int StarRating { get; set; }
        public string Comment { get; set; }
        public DateTime SubmittedAt { get; set; }
    }
}
