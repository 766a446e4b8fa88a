/*
 * Handles sign-in and sign-out for two kinds of users. Applicants give only a national identity,
 * and the first water request with that identity supplies the session keys that
 * HomeController.Index reads. Admins give an identity and a password checked against
 * IdentityForms, and only their role is stored in session before redirecting to the admin home.
 * Both logout actions clear session and TempData and differ only in which login page they return
 * to.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using WaterProject.Models;

namespace WaterProject.Controllers
{
    public class LoginController : Controller
    {
        private readonly ApplicationDbContext _context;

        public LoginController(ApplicationDbContext context)
        {
            _context = context;
        }

        // GET: /Login/Login
        
        public IActionResult Login()
        {
            return View();
        }
        
        // POST: /Login/Login
        [HttpPost]
        public IActionResult Login(IdentityFormUSerDTO model)
        {
            // Invalid model state skips the lookup and redisplays the form with its validation
            // messages.
            if (ModelState.IsValid)
            {
                var user = _context.WaterRequests
                    .FirstOrDefault(p => p.NationalId == model.NationalId);

                if (user != null)
                {
                    HttpContext.Session.SetString("NationalId", model.NationalId);
                    HttpContext.Session.SetString("UserName", user.Name);
                    HttpContext.Session.SetString("UserPhone", user.Phone);
                    HttpContext.Session.SetString("Status", user.Status);
                    // IsSend and DeliveryDate are written only when both IsSend and DeliveredDate
                    // have values. For a request not yet delivered they are left out, and Home
                    // treats the delivery date as missing.
                    if (user.IsSend!=null)
                    {
                        if (user.DeliveredDate != null )
                        {
                        HttpContext.Session.SetString("IsSend", user.IsSend.ToString());
                        // The yyyy-MM-dd format is what HomeController.Index parses back with
                        // DateTime.Parse.
                        HttpContext.Session.SetString("DeliveryDate", user.DeliveredDate?.ToString("yyyy-MM-dd"));
                        }
                    }
                    return RedirectToAction("Index", "Home");
                }
                else
                {
                    // The error is attached to the NationalId field, so the view can show it next
                    // to that input.
                    ModelState.AddModelError("NationalId", " رقم الهوية غير موجود تواصل مع مؤسسة الأمل للتنمية.");
                }
            }

            return View(model);
        }

        // GET: /Login/Logout
        public IActionResult Logout()
        {
            // Clear all session data
            TempData.Clear();
            HttpContext.Session.Clear();

            return RedirectToAction("Login", "Login");
        }
        // GET: /Login/LogoutAdmin
        public IActionResult LogoutAdmin()
        {
            // Clear all session data
            TempData.Clear();
            HttpContext.Session.Clear();

            return RedirectToAction("LoginAdmin", "Login");
        }
        
        // GET: /Login/LoginAdmin
        [HttpGet]
        
        public IActionResult LoginAdmin()
        {
            return View();
        }
        
        // POST: /Login/LoginAdmin
        [HttpPost]
        public IActionResult LoginAdmin(IdentityFormDTO model)
        {
            if (ModelState.IsValid)
            {
                // Find looks up by primary key, so the entered NationalId is matched against the
                // key of IdentityForms.
                var user = _context.IdentityForms.Find(model.NationalId);

                if (user != null)
                {
                    if (model.Password == user.Password)
                    {
                    HttpContext.Session.SetString("UserRole", user.Role);
                    ViewBag.UserRole= user.Role;
                    return RedirectToAction("Index", "HomeAdmin");
                    }else{
                    // A wrong password and an unknown identity give the same model-level message.
                    ModelState.AddModelError("", "رقم الهوية أو كلمة المرور غير صحيحة.");
                    return View(model);
                    }

                        
                }
                else
                {
                    ModelState.AddModelError("", "رقم الهوية أو كلمة المرور غير صحيحة.");
                }
            }

            return View(model);
        }


    }
}
