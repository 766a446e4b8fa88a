/*
 * Driver row with a generated Id and a name; the admin dashboard counts these rows.
 */
namespace WaterProject.Models
{
    public class Driver
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
