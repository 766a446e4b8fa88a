/*
 * Builds a flat list of client ratings and renders it in one view. Each stored answer is joined to
 * its question, then to the water requests whose national ID matches the answer's ClintId.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using WaterProject.Models;

namespace WaterProject.Controllers
{
    public class RatingAllClintController : Controller
    {
        private readonly ApplicationDbContext _context;

        public RatingAllClintController(ApplicationDbContext context)
        {
            _context = context;
        }

        public IActionResult Index()
        {
            // Inner joins drop answers that have no matching question or request. A client with
            // two requests would yield each answer twice, and Distinct collapses those rows when
            // all six projected columns are equal.
            var ratingsWithUserDetails = _context.UserAnswers
              .Join(
                  _context.Questions,
                  userAnswer => userAnswer.QuestionId,
                  question => question.Id,
                  (userAnswer, question) => new { userAnswer, question })
              .Join(
                  _context.WaterRequests,
                  combined => combined.userAnswer.ClintId,
                  waterRequest => waterRequest.NationalId,
                  (combined, waterRequest) => new ClientRatingViewModel
                  {
                      ClientName = waterRequest.Name,
                      NationalId = waterRequest.NationalId,
                      QuestionText = combined.question.Text,
                      StarRating = combined.userAnswer.StarRating,
                      Comment = combined.userAnswer.Comment,
                      SubmittedAt = combined.userAnswer.SubmittedAt
                  })
              .Distinct()
              .ToList();


            return View(ratingsWithUserDetails); 
        }
    }
}
