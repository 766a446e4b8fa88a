/*
 * Manages tanks with list, create, edit and delete actions over the Tancks set. GET actions pass
 * the session's UserRole to their views, while every POST needs a non-empty role and otherwise
 * redirects to the admin login. Delete is split into a GET that shows a confirmation page and a
 * POST to DeleteConfirmed that removes the row. Outcomes are reported through TempData
 * SuccessMessage or ErrorMessage, which outlives the redirect to Index.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Microsoft.AspNetCore.Http;
using WaterProject.Models;

namespace WaterProject.Controllers
{
    public class TanckController : Controller
    {
        private readonly ApplicationDbContext _context;

        public TanckController(ApplicationDbContext context)
        {
            _context = context;
        }

        public IActionResult Index()
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            // Loads every tank, with no filtering or paging.
            var tancks = _context.Tancks.ToList();
            return View(tancks);
        }

        [HttpGet]
        public IActionResult Create()
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Create(Tanck tanck)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            // On validation errors the posted tank is shown again and nothing is saved.
            if (ModelState.IsValid)
            {
                _context.Tancks.Add(tanck);
                _context.SaveChanges();
                TempData["SuccessMessage"] = "تم إضافة الخزان بنجاح.";
                return RedirectToAction(nameof(Index));
            }
            return View(tanck);
        }

        [HttpGet]
        public IActionResult Edit(int id)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            // An unknown id sends the user back to Index with an error message instead of
            // returning a 404.
            var tanck = _context.Tancks.FirstOrDefault(t => t.Id == id);
            if (tanck == null)
            {
                TempData["ErrorMessage"] = "الخزان غير موجود.";
                return RedirectToAction(nameof(Index));
            }
            return View(tanck);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(Tanck tanck)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            if (ModelState.IsValid)
            {
                // The row is reloaded and only Name is copied onto it, so any other posted field
                // is ignored; for example, a posted tank with Id 5 and a new Name changes just row
                // 5's name.
                var existingTanck = _context.Tancks.FirstOrDefault(t => t.Id == tanck.Id);
                if (existingTanck != null)
                {
                    existingTanck.Name = tanck.Name;
                    _context.SaveChanges();
                    TempData["SuccessMessage"] = "تم تعديل الخزان بنجاح.";
                    return RedirectToAction(nameof(Index));
                }
                // When no row matches, the error is set and the same form is shown again; with an
                // invalid model no query runs at all.
                TempData["ErrorMessage"] = "الخزان غير موجود.";
            }
            return View(tanck);
        }

        [HttpGet]
        public IActionResult Delete(int id)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            ViewBag.UserRole = userRole;

            // Shows the confirmation view only; nothing is deleted on GET.
            var tanck = _context.Tancks.FirstOrDefault(t => t.Id == id);
            if (tanck == null)
            {
                TempData["ErrorMessage"] = "الخزان غير موجود.";
                return RedirectToAction(nameof(Index));
            }
            return View(tanck);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteConfirmed(int id)
        {
            var userRole = HttpContext.Session.GetString("UserRole");
            if (string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("LoginAdmin", "Login");
            }

            var tanck = _context.Tancks.FirstOrDefault(t => t.Id == id);
            // An id that is already gone, for example after a second submit, leaves the table
            // unchanged and reports the error message.
            if (tanck != null)
            {
                _context.Tancks.Remove(tanck);
                _context.SaveChanges();
                TempData["SuccessMessage"] = "تم حذف الخزان بنجاح.";
            }
            else
            {
                TempData["ErrorMessage"] = "الخزان غير موجود.";
            }
            return RedirectToAction(nameof(Index));
        }

    }
}
