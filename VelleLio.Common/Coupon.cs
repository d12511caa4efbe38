/*
 * Serializable coupon loaded from a database row. It stores its timestamps in UTC and exposes
 * local-time views through paired properties. LoadDataRow writes through the local-time setters,
 * so the database values are read as local times and converted to UTC. The static pair
 * DBId2Type/Type2DBId maps between database type ids and the CouponType enum.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
   [Serializable]
   public class Coupon
   {
      public long Id { get; set; }
      public CouponType Type { get; set; }
      public long CompanyId { get; set; }
      public DateTime CreatedUtc { get; set; }
      /// <summary>
      /// The setter uses DateTime.ToUniversalTime, which treats an Unspecified kind as local; at
      /// UTC+2, a value of 10:00 is stored as 08:00 UTC.
      /// </summary>
      public DateTime Created { get { return CreatedUtc.ToLocalTime(); } set{CreatedUtc = value.ToUniversalTime();} }
      public DateTime? ActivatedUtc { get; set; }
      public DateTime? Activated { get { return ActivatedUtc.ToLocalTime(); } set{ActivatedUtc = value.ToUniversalTime();} }
      public DateTime? UsedUtc { get; set; }
      public DateTime? Used { get { return UsedUtc.ToLocalTime(); } set { UsedUtc = value.ToUniversalTime(); } }
      public long? UserId { get; set; }
      public string UserName { get; set; }

      /// <summary>
      /// A coupon counts as available only once it is activated and while it is still unused.
      /// </summary>
      public bool IsAvailable { get { return ActivatedUtc != null && UsedUtc == null; } }

      public Coupon()
      {
      }

      public Coupon(DataRow dr)
         : this()
      {
         LoadDataRow(dr);
      }

      public void LoadDataRow(DataRow dr)
      {
         Id = (long)dr["COUPID"];
         // Any type id other than the WordsForFree constant is loaded as CouponType.Undefined.
         Type = DBId2Type((long)dr["COUPTYPE"]);
         CompanyId = (long)dr["COUPCLIENT"];
         Created = (DateTime)dr["COUPCREATED"];
         Activated = (DBNull.Value != dr["COUPACTIVATED"]) ? (DateTime?)dr["COUPACTIVATED"] : null;
         Used = (DBNull.Value != dr["COUPUSED"]) ? (DateTime?)dr["COUPUSED"] : null;
         UserId = (DBNull.Value != dr["COUPUSER"]) ? (long?)dr["COUPUSER"] : null;
         // The name is last name first; when both columns are DBNull, the result is a single
         // space, because DBNull concatenates as an empty string.
         UserName = dr["USERLNAME"] + " " + dr["USERFNAME"];
      }

      public override string ToString()
      {
         return string.Format("{0} - {1}", Id, Type);
      }

      public static CouponType DBId2Type(long dbId)
      {
         switch (dbId)
         {
            case Constants.Coupon_WordsForFree:
               return CouponType.WordsForFree;
            default:
               return CouponType.Undefined;
         }
      }

      public static long Type2DBId(CouponType type)
      {
         switch (type)
         {
            case CouponType.WordsForFree:
               return Constants.Coupon_WordsForFree;
            default:
               // Every type except WordsForFree, including Undefined, maps to -1.
               return -1;
         }
      }
   }
}
