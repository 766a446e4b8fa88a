/*
 * A client's water request, looked up by national ID. Status is free text. IsSend and
 * DeliveredDate are nullable, and the home page's one-month rule reads DeliveredDate.
 */
using System;

namespace WaterProject.Models
{
    public class WaterRequest
    {
        public int Id { get; set; }
        public string NationalId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Village { get; set; }
        public string Status { get; set; }
        public bool? IsSend { get; set; }
        public DateTime? DeliveredDate { get; set; }
    }
}
