/*
 * Carries one region's Id, Name and Level, all stored as set rather than derived from other
 * fields.
 */
namespace DbEnt
{
    /// <summary>
    /// 地区信息
    /// </summary>
    public class CityInfo
    {
        private int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _Level;

        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        /// <summary>
        /// Prints only Name, so the id and level never appear in the text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
