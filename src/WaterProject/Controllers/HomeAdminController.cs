using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using WaterProject.Models;

namespace WaterProject.Controllers
{
    /// <summary>
    /// Admin dashboard controller that only reads counts through the injected context and passes
    /// them to the view.
    /// </summary>
    public class HomeAdminController : Controller
    {
        private readonly ApplicationDbContext _context;

        public HomeAdminController(ApplicationDbContext context)
        {
            _context = context;
        }
        public IActionResult Index()
        { 
            // Null when the session has no role; the value is passed to the view as is, and the
            // controller itself grants or refuses nothing.
            var role = HttpContext.Session.GetString("UserRole");
            //Stats section
            ViewBag.UserRole = role;
            // Distinct NationalId values, so one person with three requests counts once.
            var totalUsers = _context.WaterRequests.Select(r => r.NationalId).Distinct().Count();
            ViewBag.TotalUsers = totalUsers;

            var totalRequests = _context.WaterRequests.Count();
            ViewBag.TotalRequests = totalRequests;


            // Counts only villages named in requests, unlike TotalVillagesCount from the Villages
            // table below.
            var totalVillages = _context.WaterRequests.Select(r => r.Village).Distinct().Count();
            ViewBag.TotalVillages = totalVillages;

            // Largest village group; null when there are no requests, and ties have no defined
            // order.
            var village = _context.WaterRequests
            .GroupBy(r => r.Village)
            .OrderByDescending(g => g.Count())
            .Select(g => new { Village = g.Key, Count = g.Count() })
            .FirstOrDefault();

            ViewBag.MostPopularVillage = village;
            // Exact literal matches, so other status values fall in none of the three counts.
            var pending = _context.WaterRequests.Count(r => r.Status == "قيد المراجعه");

            var accepted = _context.WaterRequests.Count(r => r.Status == "تم التوصيل");

            var rejected = _context.WaterRequests.Count(r => r.Status == "مرفوض");

            ViewBag.PendingRequests = pending;
            ViewBag.AcceptedRequests = accepted;
            ViewBag.RejectedRequests = rejected;
            ViewBag.TotalVillagesCount = _context.Villages.Count();
            ViewBag.TotalDriversCount = _context.Drivers.Count();
            ViewBag.TotalMessagesCount = _context.SentMessage.Count();

            // No model is passed; the view reads everything from ViewBag.
            return View();
        }
    }
}
