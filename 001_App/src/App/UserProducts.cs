/*
 * Pairs a user id with a typed list of ProductAccess entries, and both properties are plain
 * storage with no checks.
 */
namespace App
{
    public sealed class UserProducts
    {
        private string userId;
        /// <summary>
        /// Null until assigned, since the constructor creates no list, so check it before adding to
        /// it or enumerating it.
        /// </summary>
        private System.Collections.Generic.List<ProductAccess> products;

        public UserProducts()
        {
        }


        public string UserId
        {
            get
            {
                string result = this.userId;
                return result;
            }
            set
            {
                this.userId = value;
            }
        }

        public System.Collections.Generic.List<ProductAccess> Products
        {
            get
            {
                System.Collections.Generic.List<ProductAccess> result = this.products;
                return result;
            }
            set
            {
                this.products = value;
            }
        }
    }
}
