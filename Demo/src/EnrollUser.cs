using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Demo
{
    /// <summary>
    /// One stored enrollment: a single finger of a user, so one person may own several rows.
    /// </summary>
    [Table(Name = "EnrollUsers")]
    public class EnrollUser : EventArgs
    {
        /// <summary>
        /// The id of the user
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// The id of the user
        /// </summary>
        [StringLength(10)]
        public string UserId { get; set; }

        /// <summary>
        /// The first name of the user
        /// </summary>
        [StringLength(20)]
        public string FirstName { get; set; }

        /// <summary>
        /// The last name of the user
        /// </summary>
        [StringLength(20)]
        public string LastName { get; set; }

        /// <summary>
        /// The created time of the finger
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// The finger position
        /// </summary>
        public int FingerPosition { get; set; }

        /// <summary>
        /// Display text kept next to FingerPosition; nothing here keeps the two in step.
        /// </summary>
        public string FingerPositionName { get; set; }

        /// <summary>
        /// The data of the finger
        /// </summary>
        public byte[] FingerData { get; set; }
    }
}
