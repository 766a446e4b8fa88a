/*
 * Lets a signed-in user list, view, search, edit and delete stored sent-message records through
 * the database context. The read actions copy the session's UserRole into ViewBag for their views.
 * The two POST actions redirect to the admin login when that session value is null or empty. An Id
 * lookup that finds nothing, or a successful edit or delete, stores a message in TempData and
 * redirects to GetAllMessages, which can then show it.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using WaterProject.Models;

public class RetiveSmsController : Controller
{
    /// <summary>
    /// Injected per controller instance; every action reads and writes SentMessage through it.
    /// </summary>
    private readonly ApplicationDbContext _context;

    public RetiveSmsController(ApplicationDbContext context)
    {
        _context = context;
    }

    [HttpGet]
    public async Task<IActionResult> GetAllMessages()
    {
        ViewBag.UserRole = HttpContext.Session.GetString("UserRole");
        var messages = await _context.SentMessage.ToListAsync();
        return View(messages);
    }

    [HttpGet]
    public async Task<IActionResult> GetMessageById(int id)
    {     ViewBag.UserRole = HttpContext.Session.GetString("UserRole");
        // FirstOrDefaultAsync yields null for an unknown id, which leads to the redirect below
        // instead of a view with no model.
        var message = await _context.SentMessage.FirstOrDefaultAsync(m => m.Id == id);
        if (message == null)
        {
            TempData["ErrorMessage"] = "الرسالة غير موجودة.";
            return RedirectToAction("GetAllMessages");
        }
        return View(message);
    }

    [HttpGet]
    public IActionResult Search(string query)
    {
        // A null, empty or whitespace-only query returns every record, projected to Id, owner
        // name, driver name and sent date, so message text never appears in the JSON.
        if (string.IsNullOrWhiteSpace(query))
        {
            var allMessages = _context.SentMessage
                .Select(m => new { m.Id, m.NameOfownerOrder, m.DriverName, m.SentDate })
                .ToList();
            return Json(allMessages);
        }

        // A record matches when either the owner name or the driver name contains the query; for
        // example "Ali" matches a driver named "Ali Hassan".
        var messages = _context.SentMessage
            .Where(m => m.NameOfownerOrder.Contains(query) || m.DriverName.Contains(query))
            .Select(m => new { m.Id, m.NameOfownerOrder, m.DriverName, m.SentDate })
            .ToList();

        return Json(messages);
    }

    [HttpGet]
    public async Task<IActionResult> EditMessage(int id)
    {      ViewBag.UserRole = HttpContext.Session.GetString("UserRole");
        var message = await _context.SentMessage.FirstOrDefaultAsync(m => m.Id == id);
        if (message == null)
        {
            TempData["ErrorMessage"] = "الرسالة غير موجودة.";
            return RedirectToAction("GetAllMessages");
        }
        return View(message);
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> EditMessage(SentMessage updatedMessage)
    {
        ViewBag.UserRole = HttpContext.Session.GetString("UserRole");
        // Any non-empty UserRole passes this check.
        if (string.IsNullOrEmpty(HttpContext.Session.GetString("UserRole")))
        {
            return RedirectToAction("LoginAdmin", "Login");
        }
        // On a validation failure the posted values are shown again and the database is not
        // touched.
        if (!ModelState.IsValid)
        {
            return View(updatedMessage);
        }

        var message = await _context.SentMessage.FirstOrDefaultAsync(m => m.Id == updatedMessage.Id);
        if (message == null)
        {
            TempData["ErrorMessage"] = "الرسالة غير موجودة.";
            return RedirectToAction("GetAllMessages");
        }

        // Only these four fields are copied onto the tracked entity, so its other columns keep
        // their stored values when SaveChangesAsync writes the change.
        message.NameOfownerOrder = updatedMessage.NameOfownerOrder;
        message.MessageText = updatedMessage.MessageText;
        message.DriverName = updatedMessage.DriverName;
        message.SentDate = updatedMessage.SentDate;

        await _context.SaveChangesAsync();
        TempData["SuccessMessage"] = "تم تعديل الرسالة بنجاح.";
        return RedirectToAction("GetAllMessages");
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public async Task<IActionResult> DeleteMessage(int id)
    {
        if (string.IsNullOrEmpty(HttpContext.Session.GetString("UserRole")))
        {
            return RedirectToAction("LoginAdmin", "Login");
        }
        var message = await _context.SentMessage.FirstOrDefaultAsync(m => m.Id == id);
        if (message == null)
        {
            TempData["ErrorMessage"] = "الرسالة غير موجودة.";
            return RedirectToAction("GetAllMessages");
        }

        // Remove only marks the tracked entity as deleted; the row is removed when
        // SaveChangesAsync runs.
        _context.SentMessage.Remove(message);
        await _context.SaveChangesAsync();
        TempData["SuccessMessage"] = "تم حذف الرسالة بنجاح.";
        return RedirectToAction("GetAllMessages");
    }
}
