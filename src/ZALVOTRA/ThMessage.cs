namespace ZALVOTRA
{
  
    /// <summary>
    /// A value type. Assigning it copies the id and the reference held in message, not the object
    /// that reference points to.
    /// </summary>
    public struct ThMessage
    {
        private object _message;
        private int _id_message;
        public int id_message
        {
            get { return this._id_message; }
            set { this._id_message = value; }
        }
        public object message
        {
            get { return this._message; }
            set { this._message = value; }
        }

    }
}
