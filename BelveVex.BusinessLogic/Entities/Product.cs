/*
 * EF entity for a product: its nullable CategoryID is the foreign key behind Category, so a
 * product may have none.
 */
using System.ComponentModel.DataAnnotations;

namespace BelveVex.BusinessLogic.Entities
{
    public class Product
    {
        public long ProductID { get; set; }

        [MaxLength(50)]
        public string ProductName { get; set; }

        public decimal? Price { get; set; }

        public long? CategoryID { get; set; }

        public virtual Category Category { get; set; }
    }
}
