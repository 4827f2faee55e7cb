/*
 * Holds one lesson row as immutable data. The constructor takes the nine values in column order
 * and each is exposed through a get-only property, so a row can't change after it is read.
 */
using System;

namespace WindowsFormsApp1
{
    /// <summary>
    /// One lesson row: the nine columns of MySourcePlanList, MySourcePlanListCopy and MyOutTable.
    /// </summary>
    class MyPaiKeMessage
    {
        /// <summary>
        /// After Id the parameters come in name/id pairs. Callers build rows positionally, and the
        /// tests' Fields helper reads them back in this same order.
        /// </summary>
        public MyPaiKeMessage(int Id, String MyClass, int ClassId, String MyTeacher, int TeacherId, String MySource, int SourceId, String MyPlace, int PlaceId)
        {
            this.Id = Id;
            this.MyClass = MyClass;
            this.ClassId = ClassId;
            this.MyTeacher = MyTeacher;
            this.TeacherId = TeacherId;
            this.MySource = MySource;
            this.SourceId = SourceId;
            this.MyPlace = MyPlace;
            this.PlaceId = PlaceId;
        }

        public int Id { get; }
        public String MyClass { get; }
        public int ClassId { get; }
        public String MyTeacher { get; }
        public int TeacherId { get; }
        public String MySource { get; }
        public int SourceId { get; }
        public String MyPlace { get; }
        public int PlaceId { get; }
    }
}
