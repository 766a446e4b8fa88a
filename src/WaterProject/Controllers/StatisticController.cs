/*
 * Handles creating, listing, editing and deleting evaluations, each a title plus a list of
 * question texts. Posted view models carry the questions as plain strings, which become Question
 * entities on save and are turned back into strings for editing. Write actions need a non-empty
 * UserRole in the session and otherwise redirect to the admin login. Successful writes save
 * through the shared context, put a message in TempData and redirect to GetAll.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using WaterProject.Models;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace WaterProject.Controllers
{
    public class StatisticController : Controller
    {
        /// <summary>
        /// Request-scoped database context supplied by dependency injection; every action reads and
        /// saves through it.
        /// </summary>
        private readonly ApplicationDbContext _context;

        public StatisticController(ApplicationDbContext context)
        {
            _context = context;
        }

        public IActionResult AddEvaluation()
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            return View(new EvaluationViewModel());
        }
        [HttpPost]
        public IActionResult AddEvaluation(EvaluationViewModel model)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;
            // A missing or empty UserRole in the session counts as not logged in, so nothing is
            // validated or saved.
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            // Check if Questions is null or if the first question is empty
            if (model.Questions == null || !model.Questions.Any() || string.IsNullOrWhiteSpace(model.Questions[0]))
            {
                // Only the first entry is required: posting ["", "Q2"] adds this error, while
                // ["Q1", ""] passes and later saves both entries.
                ModelState.AddModelError("Questions", "السؤال الأول مطلوب.");
            }

            // Covers both the question check above and the model binder's own errors; the form
            // comes back with the posted values.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            // One new Question is built per posted string, blank later entries included.
            var evaluation = new Evaluation
            {
                Title = model.Title,
                Questions = model.Questions.Select(q => new Question { Text = q }).ToList()
            };

            _context.Evaluations.Add(evaluation);
            _context.SaveChanges();
            // TempData survives the redirect, so the GetAll view can show the message once.
            TempData["SuccessMessage"] = "تم حفظ التقييم بنجاح.";
            return RedirectToAction("GetAll");
        }

        [HttpGet]
        public IActionResult GetAll()
        {
            // Include loads each evaluation's questions in the same query so the view can list
            // them.
            var evaluations = _context.Evaluations
                .Include(e => e.Questions)
                .ToList();
            return View(evaluations);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Delete(int id)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            // The questions are loaded with the evaluation so the context tracks them when it is
            // removed.
            var evaluation = _context.Evaluations
                .Include(e => e.Questions)
                .FirstOrDefault(e => e.Id == id);

            if (evaluation == null)
            {
                return NotFound();
            }

            _context.Evaluations.Remove(evaluation);
            _context.SaveChanges();

            TempData["SuccessMessage"] = "تم حذف التقييم بنجاح.";
            return RedirectToAction("GetAll");
        }

        [HttpGet]
        public IActionResult Edit(int id)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            var evaluation = _context.Evaluations
                .Include(e => e.Questions)
                .FirstOrDefault(e => e.Id == id);

            if (evaluation == null)
            {
                return NotFound();
            }

            // The Question entities are flattened back to plain text strings, the same form the
            // POST actions accept.
            var model = new EvaluationViewModel
            {
                Title = evaluation.Title,
                Questions = evaluation.Questions.Select(q => q.Text).ToList()
            };

            // Pass the evaluation ID to the view
            ViewData["EvaluationId"] = id;

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, EvaluationViewModel model)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            if (!ModelState.IsValid)
            {
                return View(model);
            }

            var evaluation = _context.Evaluations
                .Include(e => e.Questions)
                .FirstOrDefault(e => e.Id == id);

            if (evaluation == null)
            {
                return NotFound();
            }

            // The loaded questions are cleared and replaced by new Question entities built from
            // the posted texts, so questions are never matched to existing rows by position or id.
            evaluation.Title = model.Title;
            evaluation.Questions.Clear();
            evaluation.Questions = model.Questions.Select(q => new Question { Text = q }).ToList();

            _context.SaveChanges();
            TempData["SuccessMessage"] = "تم تعديل التقييم بنجاح.";

            return RedirectToAction("GetAll");
        }

    }
}
