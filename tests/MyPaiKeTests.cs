/*
 * Rows are written straight into SQLite through Execute and Insert, and Fields is used to compare
 * what MyPaiKe reads back with the same values. The constructor loads the schema and Dispose
 * deletes the file. xUnit builds a new instance for each test, so no rows carry over between
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace WindowsFormsApp1.Tests
{
    /// <summary>
    /// Each test runs MyPaiKe on its own temporary database made from schema.sql.
    /// </summary>
    public class MyPaiKeTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and the constructor runs schema.sql into it.
        /// </summary>
        private readonly String fileName = Path.GetTempFileName();
        private readonly MyPaiKe myPaiKe = new MyPaiKe();
        /// <summary>
        /// Every id differs (7, 1, 3, 4, 5), so a value read from the wrong column fails the
        /// comparison.
        /// </summary>
        private static readonly object[] lesson = { 7, "Class 2", 1, "Li", 3, "Chinese", 4, "Room 102", 5 };

        public MyPaiKeTests()
        {
            myPaiKe.FileName = fileName;
            // schema.sql is read from the test output directory.
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
        }

        public void Dispose()
        {
            File.Delete(fileName);
        }

        private void Execute(String sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + fileName))
            {
                connection.Open();
                SqliteCommand command = new SqliteCommand(sql, connection);
                for (int i = 0; i < values.Length; ++i)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        // row holds the nine lesson columns in the order of the MyPaiKeMessage constructor.
        private void Insert(String table, params object[] row)
        {
            // Insert("MyClassTable", 0, "Class 1") runs "insert into MyClassTable values (@p0,
            // @p1)".
            Execute("insert into " + table + " values (" + String.Join(", ", row.Select((v, i) => "@p" + i)) + ")", row);
        }

        private static object[] Fields(MyPaiKeMessage m)
        {
            return new object[] { m.Id, m.MyClass, m.ClassId, m.MyTeacher, m.TeacherId, m.MySource, m.SourceId, m.MyPlace, m.PlaceId };
        }

        [Fact]
        public void GetSortListGivesEveryItemOnceAndEmptiesTheList()
        {
            // The twenty rows differ only in Id, so ordering the result by Id and comparing it
            // with items checks that every item appears exactly once.
            List<MyPaiKeMessage> items = Enumerable.Range(0, 20).Select(i => new MyPaiKeMessage(i, "Class 1", 0, "Zhang", 0, "Math", 0, "Room 101", 0)).ToList();
            List<MyPaiKeMessage> list = new List<MyPaiKeMessage>(items);

            List<MyPaiKeMessage> sortList = myPaiKe.GetSortList(list);

            // GetSortList consumes its input, leaving the list empty.
            Assert.Empty(list);
            Assert.Equal(items, sortList.OrderBy(m => m.Id));
            Assert.Empty(myPaiKe.GetSortList(new List<MyPaiKeMessage>()));
        }

        [Fact]
        public void GetMyClassCountCountsClasses()
        {
            Insert("MyClassTable", 0, "Class 1");
            Insert("MyClassTable", 1, "Class 2");

            Assert.Equal(2, myPaiKe.GetMyClassCount());
        }

        [Fact]
        public void ClassLessonsAreCountedAndReadForThatClassOnly()
        {
            Insert("MySourcePlanList", 0, "Class 1", 0, "Zhang", 0, "Math", 0, "Room 101", 0);
            Insert("MySourcePlanList", lesson);

            // The class 0 row must be excluded, so class 1 counts one lesson.
            Assert.Equal(1, myPaiKe.GetMySourceCount(1));
            Assert.Equal(lesson, Fields(myPaiKe.GetMySourcePlanList(1).Single()));
        }

        [Fact]
        public void GetMySourcePlanListReadsTheComputerMadeTimetable()
        {
            // The plan row goes to MySourcePlanList and the lesson to MySourcePlanListCopy. A
            // single matching result shows the parameterless overload reads the Copy table.
            Insert("MySourcePlanList", 0, "Class 1", 0, "Zhang", 0, "Math", 0, "Room 101", 0);
            Insert("MySourcePlanListCopy", lesson);

            Assert.Equal(lesson, Fields(myPaiKe.GetMySourcePlanList().Single()));
        }

        [Fact]
        public void GetMyOutTableReadsTheOutTable()
        {
            Insert("MyOutTable", lesson);

            Assert.Equal(lesson, Fields(myPaiKe.GetMyOutTable().Single()));
        }

        [Fact]
        public void SourceNamesAreReadForIdsUpToAndIncludingTheLength()
        {
            Insert("MySourcePlanListCopy", 0, "Class 1", 0, "Zhang", 0, "Math", 0, "Room 101", 0);
            Insert("MySourcePlanListCopy", 1, "Class 1", 0, "Li", 1, "Chinese", 1, "Room 101", 0);
            Insert("MySourcePlanListCopy", 2, "Class 2", 1, "Wang", 2, "Art", 2, "Room 102", 1);

            // With length 1, the rows with SourceId 0 and 1 are returned and SourceId 2 is not.
            // Each entry is the subject, a space, then the teacher.
            Assert.Equal(new[] { "Math Zhang", "Chinese Li" }, myPaiKe.GetMyPaiKeSourceNameList(new int[1]).Cast<String>());
        }

        [Fact]
        public void TeacherNamesAreReadOncePerPlanRowForIdsBelowTheLength()
        {
            Insert("MySourcePlanList", 0, "Class 1", 0, "Zhang", 0, "Math", 0, "Room 101", 0);
            Insert("MySourcePlanList", 1, "Class 2", 1, "Zhang", 0, "Math", 0, "Room 102", 1);
            Insert("MySourcePlanList", 2, "Class 1", 0, "Li", 1, "Chinese", 1, "Room 101", 0);

            // With length 1 only TeacherId 0 qualifies. Both plan rows with that teacher yield
            // "Zhang", and Li's row is left out.
            Assert.Equal(new[] { "Zhang", "Zhang" }, myPaiKe.GetMyPaiKeTeacherNameList(new int[1]).Cast<String>());
        }

        [Fact]
        public void MissingFileShowsTheErrorAndGivesNothing()
        {
            myPaiKe.FileName = fileName + ".missing";
            int shown = 0;
            // The error appears as a modal form that blocks the call. This Windows Forms timer
            // ticks inside that form's message loop, so it counts and closes each open form.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    shown++;
                    form.Close();
                }
            };
            timer.Start();

            Assert.Equal(0, myPaiKe.GetMyClassCount());
            Assert.NotEqual(0, shown);
            // Resetting the count makes the next check prove that GetMyOutTable shows its own
            // error.
            shown = 0;
            Assert.Empty(myPaiKe.GetMyOutTable());
            Assert.NotEqual(0, shown);
            timer.Stop();
            // The failed open must not leave a new empty database file behind.
            Assert.False(File.Exists(myPaiKe.FileName));
        }
    }
}
