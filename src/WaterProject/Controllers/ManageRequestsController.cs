/*
 * Serves an admin dashboard built from the water requests table. Once the session shows a login,
 * it counts distinct national IDs, total requests and distinct villages, and finds the village
 * with the most requests. It passes these through ViewBag, along with a fixed village list, and
 * hands every request row to the view.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using WaterProject.Models;

namespace WaterProject.Controllers
{
    public class ManageRequestsController : Controller
    {
        private readonly ApplicationDbContext _context;

        public ManageRequestsController(ApplicationDbContext context)
        {
            _context = context;
        }


        public IActionResult Admin()
        {
            var nationalId = HttpContext.Session.GetString("NationalId");
            var userRole = HttpContext.Session.GetString("UserRole");

            // Redirects only when both session values are empty; either one alone lets the page
            // load.
            if (string.IsNullOrEmpty(nationalId) && string.IsNullOrEmpty(userRole))
            {
                return RedirectToAction("Login", "Login"); 
            }


            var totalUsers = _context.WaterRequests.Select(r => r.NationalId).Distinct().Count();
            var totalRequests = _context.WaterRequests.Count();
            var totalVillages = _context.WaterRequests.Select(r => r.Village).Distinct().Count();

            // Groups by village and takes the largest group. With no requests this is null, and on
            // a tie it keeps whichever group the database returns first.
            var mostPopularVillage = _context.WaterRequests
                .GroupBy(r => r.Village)
                .OrderByDescending(g => g.Count())
                .Select(g => new { Village = g.Key, Count = g.Count() })
                .FirstOrDefault();

          
            ViewBag.TotalUsers = totalUsers;
            ViewBag.TotalRequests = totalRequests;
            ViewBag.TotalVillages = totalVillages;
            ViewBag.MostPopularVillage = mostPopularVillage;


            ViewBag.Villages = new List<string>
{
    "الهدا", "الشفا", "الطائف القديمة", "الوهط", "الردف", "العرج", "القديرة","المثناة", "وادي محرم",
    "السلامة", "الحوية", "السيل الكبير", "السيل الصغير"
};



            var requests = _context.WaterRequests.ToList();

            return View(requests);

        }












    }
}
