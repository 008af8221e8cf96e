/*
 * EF entity for a product category, with a name of at most 50 characters and a virtual Products
 * collection EF can load lazily.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelveVex.BusinessLogic.Entities
{
    public class Category
    {
        public long CategoryID { get; set; }

        [MaxLength(50)]
        public string CategoryName { get; set; }

        public virtual ICollection<Product> Products { get; set; }
    }
}
