using System;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// 存于 Cookie 的购物车。每件商品一条，以 "|" 分隔；
    /// 字段以 "," 分隔：项目ID,数量,规格,单价,图片,每人限购,满几件免运费,运费
    /// </summary>
    public class CookieCar
    {
        private const string CookieName = "car";
        /// <summary>
        /// These are field positions in one comma-separated item. Fields 2 to 5 are written but not
        /// read here.
        /// </summary>
        private const int Qid = 0, Quantity = 1, Farefree = 6, Fee = 7;

        /// <summary>
        /// 加入商品；已在车中时数量累加
        /// </summary>
        public static void AddProductToCar(string teamid, string quantity, string spec, decimal price, string image, string perNumber, string farefree, string fare)
        {
            List<string[]> items = GetItems();
            string[] item = Find(items, teamid);
            if (item != null)
            {
                // Quantities are added together, and a non-numeric value counts as 0. The item's
                // other fields keep their old values.
                item[Quantity] = (Helper.GetInt(item[Quantity], 0) + Helper.GetInt(quantity, 0)).ToString();
            }
            else
            {
                items.Add(new string[] { teamid, quantity, spec, price.ToString(), image, perNumber, farefree, fare });
            }
            Save(items);
        }

        /// <summary>
        /// 改为给定数量（并更新其余字段）；不在车中时加入
        /// </summary>
        public static void UpdateQuantity(string teamid, int quantity, string spec, decimal price, string image, string perNumber, string farefree, string fare)
        {
            List<string[]> items = GetItems();
            string[] item = new string[] { teamid, quantity.ToString(), spec, price.ToString(), image, perNumber, farefree, fare };
            // Find returns null for a missing item, and IndexOf(null) is -1 because the list never
            // holds null.
            int i = items.IndexOf(Find(items, teamid));
            if (i >= 0)
            {
                items[i] = item;
            }
            else
            {
                items.Add(item);
            }
            Save(items);
        }

        /// <summary>
        /// 移出商品
        /// </summary>
        public static void DeleteProduct(string teamid)
        {
            List<string[]> items = GetItems();
            // Removing null does nothing when the item is absent.
            items.Remove(Find(items, teamid));
            Save(items);
        }

        /// <summary>
        /// 车中商品（项目ID、数量、运费）
        /// </summary>
        public static List<Maticsoft.Model.Car> GetCarData()
        {
            List<Maticsoft.Model.Car> list = new List<Maticsoft.Model.Car>();
            foreach (string[] item in GetItems())
            {
                Maticsoft.Model.Car car = new Maticsoft.Model.Car();
                car.Qid = item[Qid];
                car.Quantity = Helper.GetInt(item[Quantity], 0);
                car.Fee = item[Fee];
                list.Add(car);
            }
            return list;
        }

        /// <summary>
        /// 一件商品的全部字段（"," 分隔，第 2 项为数量）；不在车中时为空串
        /// </summary>
        public static string GetProductInfo(string qid)
        {
            string[] item = Find(GetItems(), qid);
            return item == null ? string.Empty : string.Join(",", item);
        }

        /// <summary>
        /// 运费为 fee 的商品的"满几件免运费"数；没有这样的商品时为空串
        /// </summary>
        public static string GetProid(string fee)
        {
            // The two defaults differ, so an unparsable fee never matches an item whose fee is
            // also unparsable. The first matching item wins.
            decimal f = Helper.GetDecimal(fee, -1);
            foreach (string[] item in GetItems())
            {
                if (Helper.GetDecimal(item[Fee], -2) == f)
                {
                    return item[Farefree];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        public static void ClearCar()
        {
            // This writes an empty session cookie rather than expiring it, and reading it back
            // gives an empty cart.
            CookieHelper.SetCookie(CookieName, string.Empty);
        }

        private static string[] Find(List<string[]> items, string teamid)
        {
            return items.Find(delegate(string[] item) { return item[Qid] == teamid; });
        }

        private static List<string[]> GetItems()
        {
            List<string[]> items = new List<string[]>();
            foreach (string s in CookieHelper.GetCookieValue(CookieName).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] item = s.Split(',');
                // Entries without exactly 8 fields are dropped on read. A spec or image containing
                // ',' or '|' therefore loses the whole item.
                if (item.Length == 8)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        private static void Save(List<string[]> items)
        {
            List<string> rows = new List<string>();
            foreach (string[] item in items)
            {
                rows.Add(string.Join(",", item));
            }
            CookieHelper.SetCookie(CookieName, string.Join("|", rows.ToArray()));
        }
    }
}
