/*
 * Village row with a generated Id and a name; the dashboard counts these rows.
 */
namespace WaterProject.Models
{
    public class Village
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
