/*
 * Holds one address path of province, city, county and town ids and names. Level is worked out
 * from which ids are non-zero, and the ToString overloads use it to cap how many names are joined
 * into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyCmn;

namespace DbEnt
{
    /// <summary>
    /// 地区信息
    /// </summary>
    public class CityFullInfo
    {
        private int _ProvinceID;

        public int ProvinceID
        {
            get { return _ProvinceID; }
            set { _ProvinceID = value; }
        }

        private string _ProvinceName;

        public string ProvinceName
        {
            get { return _ProvinceName; }
            set { _ProvinceName = value; }
        }

        private int _CityID;

        public int CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }

        private string _CityName;

        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }

        private int _CountyID;

        public int CountyID
        {
            get { return _CountyID; }
            set { _CountyID = value; }
        }

        private string _CountyName;

        public string CountyName
        {
            get { return _CountyName; }
            set { _CountyName = value; }
        }

        private int _TownID;

        public int TownID
        {
            get { return _TownID; }
            set { _TownID = value; }
        }

        private string _TownName;

        public string TownName
        {
            get { return _TownName; }
            set { _TownName = value; }
        }
        /// <summary>
        /// 0:无效
        /// 1:省
        /// 2:市
        /// 3:区县
        /// 4:街道
        /// </summary>
        public int Level
        {
            get
            {
                // Ids are tested from the top down and the first zero decides, so lower ids are
                // ignored; for example ProvinceID 11, CityID 0 and CountyID 5 give 1.
                if (ProvinceID == 0)
                    return 0;
                else if (CityID == 0)
                    return 1;
                else if (CountyID == 0)
                    return 2;
                else if (TownID == 0)
                    return 3;
                else
                    return 4;
            }
        }

        public override string ToString()
        {
            // Starts from level 1 with no upper limit, which the two-argument overload then clamps
            // to Level.
            return ToString(0);
        }

        public string ToString(int FromLevel, int ToLevel)
        {
            // Names go in province, city, county, town order, so a name's list position plus one
            // matches its level number.
            var List = new List<string>();
            List.Add(ProvinceName);
            List.Add(CityName.AsString(""));
            List.Add(CountyName.AsString(""));
            List.Add(TownName.AsString(""));

            // Both bounds are clamped to Level, so no name below the deepest non-zero id is taken.
            FromLevel = Math.Min(FromLevel, Level);

            // A ToLevel of zero or less means no upper limit, so 5 is used before clamping.
            if (ToLevel <= 0) ToLevel = 5;
            ToLevel = Math.Min(ToLevel, Level);
            // For Level 3 and ToString(), FromLevel stays 1 and ToLevel becomes 3, so Slice gets 0
            // and 3 and the names are joined with an empty string.
            return List.Slice(FromLevel - 1, ToLevel).Join("");
        }

        public string ToString(int toLevel)
        {
            return ToString(1, toLevel);
        }
    }
}
