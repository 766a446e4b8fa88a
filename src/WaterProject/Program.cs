/*
 * Builds the MVC site: an SQLite context from the DefaultConnection string, session support, and
 * schema creation once at startup. Outside development, errors go to Home/Error. Requests are
 * routed by controller/action/id, with Home/Index as the default.
 */
using Microsoft.EntityFrameworkCore;
using WaterProject.Models;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddDbContext<ApplicationDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
builder.Services.AddSession();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // EnsureCreated creates the tables only when the database does not exist yet; it does not
    // alter an existing file.
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
}

if (!app.Environment.IsDevelopment())
{
    app.UseExceptionHandler("/Home/Error");
}

app.UseRouting();
app.UseSession();

app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Home}/{action=Index}/{id?}");

app.Run();
