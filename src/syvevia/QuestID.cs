/*
 * Holds one quest identifier string in a read-write property; it stays null until first set.
 */
namespace syvevia
{
    public class QuestID
    {
        private string _questid;
        public string CurrentQuestID
        {
            get
            {
                return this._questid;
            }
            set
            {
                this._questid = value;
            }
        }
    }
}
