/*
 * Assigns each new instance a string Id made of "wd" followed by the value of
 * MyObject.GetRuntimeId().
 */
using MyCmn;

namespace DbEnt
{
    public class BaseDbGuidObj
    {
        private string _Id;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public BaseDbGuidObj() 
        {
            Id = "wd" + MyObject.GetRuntimeId();
        }
    }
}
