/*
 * Serves the applicant home page by checking the session identity against the stored water request
 * and deciding whether a new request is allowed. Index reads the values that the login step put
 * into session and reloads the matching request from the database. A new request opens one
 * calendar month after delivery, and at that point the stored request is reset and saved.
 * Otherwise the view gets the whole days left.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using WaterProject.Models;
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;
namespace WaterProject.Controllers
{
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;
        private readonly ApplicationDbContext _context;

        public HomeController(ApplicationDbContext context)
        {
            _context = context;
        }

        public IActionResult Index()
        {
            // Check if session is set
            string nationalId = HttpContext.Session.GetString("NationalId");
            // The lookup runs before the session check, but a missing identity or a missing
            // request both send the user back to login.
            WaterRequest request=_context.WaterRequests.FirstOrDefault(p=>p.NationalId==nationalId);

            if (string.IsNullOrEmpty(nationalId) || request == null)
            {
                // Redirect to login page if session is not set or its request is gone
                return RedirectToAction("Login", "Login");
            }

            // Set ViewData
            ViewData["NationalId"] = nationalId;

            // Set ViewBag with session values
            ViewBag.NationalId =nationalId;
            ViewBag.UserName = HttpContext.Session.GetString("UserName");
            ViewBag.UserPhone = HttpContext.Session.GetString("UserPhone");
            string status = HttpContext.Session.GetString("Status");
            string deliveryDateStr = HttpContext.Session.GetString("DeliveryDate");
            // DeliveryDate is only in session when login found both IsSend and DeliveredDate set,
            // and it is written as yyyy-MM-dd. Without it the date stays null, so CanRequest is
            // false.
            DateTime? deliveryDate = !string.IsNullOrEmpty(deliveryDateStr) ? DateTime.Parse(deliveryDateStr) : null;

            ViewBag.IsSend= request.IsSend;
            ViewBag.Status = status;
            ViewBag.DeliveredDate = deliveryDate;

            

               // Example: delivered 10 days ago in a 31-day month, allowedDate is 21 days ahead,
               // so the view gets 21 after truncation. Delivered 40 days ago, remainingDays is
               // negative and the request is reopened.
               if (status == "تم التوصيل" && deliveryDate.HasValue)
            {
                DateTime allowedDate = deliveryDate.Value.AddMonths(1);
                double remainingDays = (allowedDate - DateTime.Now).TotalDays;

                if (remainingDays <= 0)
                {
                    ViewBag.CanRequest= true;
                    // The reset is saved immediately, while ViewBag.IsSend above keeps the value
                    // read before it.
                    request.IsSend=false;
                     request.Status = "قيد المراجعه";
                        _context.SaveChanges();
                }
                else
                {
                    ViewBag.CanRequest = false;
                    ViewBag.RemainingDays = (int)remainingDays;
                }
            }
            else
            {
                ViewBag.CanRequest = false;
            }


            return View();
        }

        public IActionResult Privacy()
        {
            return View();
        }

        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            // Uses the ASP.NET Core trace identifier when no diagnostics Activity is current.
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
