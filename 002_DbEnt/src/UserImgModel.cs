/*
 * Keeps a user's three photo slots, each with an int value, an approval status and a message.
 */
namespace DbEnt
{
    /// <summary>
    /// Slot fields are independent, so changing a photo value does not reset its status or message;
    /// callers must keep each triple in step.
    /// </summary>
    public class UserImgModel
    {
        private int _UserID;

        public int UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// The class puts no range on these ints; zero is simply the value when unset.
        /// </summary>
        private int _Photo1;

        public int Photo1
        {
            get { return _Photo1; }
            set { _Photo1 = value; }
        }

        private int _Photo2;

        public int Photo2
        {
            get { return _Photo2; }
            set { _Photo2 = value; }
        }

        private int _Photo3;

        public int Photo3
        {
            get { return _Photo3; }
            set { _Photo3 = value; }
        }

        /// <summary>
        /// Unset statuses hold the zero value of ApproveStatusEnum.
        /// </summary>
        private ApproveStatusEnum _Photo1Status;

        public ApproveStatusEnum Photo1Status
        {
            get { return _Photo1Status; }
            set { _Photo1Status = value; }
        }

        /// <summary>
        /// Messages stay null until set.
        /// </summary>
        private string _Photo1Msg;

        public string Photo1Msg
        {
            get { return _Photo1Msg; }
            set { _Photo1Msg = value; }
        }

        private ApproveStatusEnum _Photo2Status;

        public ApproveStatusEnum Photo2Status
        {
            get { return _Photo2Status; }
            set { _Photo2Status = value; }
        }

        private string _Photo2Msg;

        public string Photo2Msg
        {
            get { return _Photo2Msg; }
            set { _Photo2Msg = value; }
        }

        private ApproveStatusEnum _Photo3Status;

        public ApproveStatusEnum Photo3Status
        {
            get { return _Photo3Status; }
            set { _Photo3Status = value; }
        }

        private string _Photo3Msg;

        public string Photo3Msg
        {
            get { return _Photo3Msg; }
            set { _Photo3Msg = value; }
        }
    }
}
