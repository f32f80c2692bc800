/*
 * Describes a product entry: name, price, description, restore flag and subscription flag.
 */
namespace VELMENEX.DevKit.DataBase.Product
{
    public class Data
    {
        public string name;
        public float price;
        public string description;
        public bool restore;
        public bool subs;//true -> sub, false -> iap
    }
}
