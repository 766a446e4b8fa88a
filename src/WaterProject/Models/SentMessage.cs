/*
 * Record of a message sent about an order: owner name, message text, driver name and send time.
 */
using System;

namespace WaterProject.Models
{
    public class SentMessage
    {
        public int Id { get; set; }
        public string NameOfownerOrder { get; set; }
        public string MessageText { get; set; }
        public string DriverName { get; set; }
        public DateTime SentDate { get; set; }
    }
}
