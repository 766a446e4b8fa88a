/*
 * Lets a client rate survey questions. The GET action loads every evaluation with its questions
 * for the client identified by id. The POST action accepts a JSON batch of star ratings for that
 * client, checks each one, and stores them as UserAnswer rows in one save.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using WaterProject.Models;

namespace WaterProject.Controllers
{
        public class RatingForClintController : Controller
        {
            private readonly ApplicationDbContext _context;

            public RatingForClintController(ApplicationDbContext context)
            {
                _context = context;
            }

        [HttpGet]
        public IActionResult RatingForClint(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return BadRequest("NationalId غير متوفر.");
            }

            // جلب التقييمات والأسئلة من قاعدة البيانات
            var evaluationsWithQuestions = _context.Evaluations
                .Include(e => e.Questions) // جلب الأسئلة المرتبطة بكل عملية تقييم
                .ToList();

            // All evaluations are loaded whatever the id is; the id is only carried into the view
            // model so posted ratings can be tied back to the client.
            var viewModel = new RatingViewModel
            {
                Evaluations = evaluationsWithQuestions,
                NationalId = id // تعيين NationalId في الـ ViewModel
            };

            return View(viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> SaveRatings([FromBody] RatingsInputDTO inputDto)
        {
            if (inputDto == null || inputDto.Ratings == null || !inputDto.Ratings.Any())
            {
                return BadRequest(new { message = "البيانات غير صحيحة." });
            }

            // التحقق من صحة قيم التقييم
            foreach (var ratingDto in inputDto.Ratings)
            {
                // Stars must fall between 1 and 5 inclusive, so 0 or 6 is rejected. The first
                // invalid rating or unknown question ends the request before SaveChangesAsync
                // runs, so none of the batch is stored.
                if (ratingDto.RateOfStar < 1 || ratingDto.RateOfStar > 5)
                {
                    return BadRequest(new { message = $"تقييم النجوم للسؤال {ratingDto.QuestionId} يجب أن يكون بين 1 و 5." });
                }
                var question = await _context.Questions.FindAsync(ratingDto.QuestionId);
                if (question == null)
                {
                    return NotFound(new { message = $"السؤال {ratingDto.QuestionId} غير موجود." });
                }

                // Every answer in the batch takes its NationalId from the DTO rather than from the
                // rating, and is stamped with the server's local time.
                var userAnswer = new UserAnswer
                {
                    ClintId = inputDto.NationalId, // ربط التقييم بالعميل
                    QuestionId = ratingDto.QuestionId,
                    StarRating = ratingDto.RateOfStar,
                    Comment = ratingDto.Note,
                    SubmittedAt = DateTime.Now
                };
                _context.UserAnswers.Add(userAnswer);
            }

            await _context.SaveChangesAsync();

            TempData["SuccessMessage"] = "تم حفظ التقييمات بنجاح.";

            return Ok(new { message = "تم حفظ التقييمات بنجاح." });

        }

    }
}
