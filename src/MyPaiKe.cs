/*
 * Reads scheduling data from a Jet OLE DB database and returns it as row counts, string lists or
 * lists of MyPaiKeMessage records, and can shuffle such a list in memory. Every query method
 * builds the connection string from the fixed provider prefix and FileName, opens its own
 * connection, reads rows with a data reader and closes the connection in finally, so FileName must
 * be set before any query runs. Errors never reach the caller: they are shown in a MessageBox,
 * list methods then return an empty list, and count methods return the rows counted so far.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


namespace WindowsFormsApp1
{
    class MyPaiKe
    {
        /// <summary>
        /// Database file path appended after "Data Source=" in each connection string; it is read
        /// at call time, so changing it affects every later query.
        /// </summary>
        private String fileName;
        /// <summary>
        /// Full connection string, rebuilt at the start of every query method before the connection
        /// is created.
        /// </summary>
        private String oleString;
        public String FileName
        {
            set { this.fileName = value; }
            get { return fileName; }
        }

        /// <summary>
        /// Fixed provider prefix; the file path is concatenated directly onto it with no separator.
        /// </summary>
        private String MyoleString = "Provider =microsoft.jet.oledb.4.0;Data Source=";

        /// <summary>
        /// Returns the same elements in random order by repeatedly picking a random index among
        /// those left and moving that element to the result. The input list is emptied as a side
        /// effect, so callers that still need it must pass a copy.
        /// </summary>
        public List<MyPaiKeMessage> GetSortList(List<MyPaiKeMessage> list)
        {
            List<MyPaiKeMessage> sortList = new List<MyPaiKeMessage>();
            Random rd = new Random();
            while (list.Count > 0)
            {
                // The upper bound is exclusive, so with 3 elements left x is 0, 1 or 2, and it
                // shrinks as elements are removed, keeping the index in range.
                int x = rd.Next(0, list.Count);
                MyPaiKeMessage Mymessage = list[x];
                sortList.Add(Mymessage);
                list.Remove(Mymessage);
            }
            return sortList;
        }

        /// <summary>
        /// Counts the rows of MyClassTable by reading them one at a time rather than with a COUNT
        /// query.
        /// </summary>
        public int GetMyClassCount()
        {
            int num = 0;

            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand("select * from MyClassTable", oleDbConnection);
                oleDbCommand.ExecuteNonQuery();//执行
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                    num++;
                }
            }
            catch (Exception ex)
            {
                // If Open fails the result is 0; if reading fails midway, the rows already counted
                // are returned.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return num;
        }

        /// <summary>
        /// Collects "MySource MyTeacher" strings from MySourcePlanListCopy, querying one Id per
        /// loop step. Only the length of ii is used, not its values.
        /// </summary>
        public ArrayList GetMyPaiKeSourceNameList(int[] ii)
        {
            ArrayList list = new ArrayList();
            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                // The bound is inclusive, so an array of length 3 queries Id 0, 1, 2 and 3, four
                // queries in all.
                for (int i = 0; i <= ii.Length; ++i)
                {
                    OleDbCommand oleDbCommand = new OleDbCommand(String.Format("select * from MySourcePlanListCopy where Id={0};", i), oleDbConnection);
                    oleDbCommand.ExecuteNonQuery();//执行
                    OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                    while (oleDbDataReader.Read())
                    {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                        // GetString throws on a NULL field. That ends the whole read, and the list
                        // is emptied, so the caller gets no partial list.
                        String mySource = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MySource"));
                        String myTeacher = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyTeacher"));
                        // Each matching row adds one entry with a single space between course and
                        // teacher; an Id with no row adds nothing.
                        list.Add(mySource+" "+myTeacher);
                    }
                }
            }
            catch (Exception ex)
            {
                list.Clear();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return list;
        }

        /// <summary>
        /// Collects MyTeacher values from MySourcePlanList by TeacherId, one query per step, using
        /// only the length of ii.
        /// </summary>
        public ArrayList GetMyPaiKeTeacherNameList(int[] ii)
        {
            ArrayList list = new ArrayList();
            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                // Unlike the source-name list, this bound is exclusive: length 3 queries TeacherId
                // 0, 1 and 2.
                for (int i = 0; i < ii.Length; ++i)
                {
                    OleDbCommand oleDbCommand = new OleDbCommand(String.Format("select * from MySourcePlanList where TeacherId={0};", i), oleDbConnection);
                    oleDbCommand.ExecuteNonQuery();//执行
                    OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                    while (oleDbDataReader.Read())
                    {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                        String myTeacher = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyTeacher"));
                        // A teacher with several rows for the same TeacherId is added once per
                        // row, so the list can hold repeats.
                        list.Add(myTeacher);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a NULL MyTeacher field, discards everything read so far.
                list.Clear();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return list;
        }
        //得到电脑派课生成的课程表
        public List<MyPaiKeMessage> GetMySourcePlanList()
        {
            
            // Loads every row of MySourcePlanListCopy into records; the overload taking a class id
            // reads MySourcePlanList instead.
            List<MyPaiKeMessage> list = new List<MyPaiKeMessage>();
            list.Clear();//这个先用来清空列表
            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand("select * from MySourcePlanListCopy",oleDbConnection);
                oleDbCommand.ExecuteNonQuery();//执行
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read()){//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                    // GetInt32 and GetString need the column to hold that exact type and no NULL;
                    // otherwise they throw, and the catch empties the whole list.
                    int Id = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("Id"));
                    String MyClass = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyClass"));
                    int ClassId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("ClassId"));
                    String MyTeacher = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyTeacher"));
                    int TeacherId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("TeacherId"));
                    String MySource = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MySource"));
                    int SourceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("SourceId"));
                    String MyPlace = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyPlace"));
                    int PlaceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("PlaceId"));

                    // Constructor argument order is id, name and id for class, teacher, course and
                    // place, matching the read order above.
                    list.Add(new MyPaiKeMessage(Id, MyClass, ClassId, MyTeacher, TeacherId, MySource, SourceId, MyPlace, PlaceId));
                }
            }
            catch (Exception ex)
            {
                list.Clear();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return list;
        }

        /// <summary>
        /// Loads every row of MyOutTable with the same nine-column mapping as the plan lists, so
        /// that table must have the same column names and types.
        /// </summary>
        public List<MyPaiKeMessage> GetMyOutTable()
        {

            List<MyPaiKeMessage> list = new List<MyPaiKeMessage>();
            list.Clear();//这个先用来清空列表
            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand("select * from MyOutTable", oleDbConnection);
                oleDbCommand.ExecuteNonQuery();//执行
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                    int Id = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("Id"));
                    String MyClass = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyClass"));
                    int ClassId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("ClassId"));
                    String MyTeacher = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyTeacher"));
                    int TeacherId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("TeacherId"));
                    String MySource = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MySource"));
                    int SourceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("SourceId"));
                    String MyPlace = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyPlace"));
                    int PlaceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("PlaceId"));

                    list.Add(new MyPaiKeMessage(Id, MyClass, ClassId, MyTeacher, TeacherId, MySource, SourceId, MyPlace, PlaceId));
                }
            }
            catch (Exception ex)
            {
                list.Clear();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return list;
        }

        /// <summary>
        /// Counts the MySourcePlanList rows whose ClassId equals cId, using the same filter as
        /// GetMySourcePlanList(int); when both succeed the count equals that list's length.
        /// </summary>
        public int GetMySourceCount(int cId)
        {
            int num = 0;

            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                // cId is formatted into the SQL as a plain integer, e.g. 5 gives "where
                // ClassId=5;".
                OleDbCommand oleDbCommand = new OleDbCommand(String.Format("select * from MySourcePlanList where ClassId={0};", cId), oleDbConnection);
                oleDbCommand.ExecuteNonQuery();//执行
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                    num++;
                }
            }
            catch (Exception ex)
            {
                // A failed query shows the message and returns whatever was counted, which is 0 if
                // the failure came before reading.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return num;
        }

        /// <summary>
        /// Returns the MySourcePlanList rows for one class as records; a class with no rows, or any
        /// read error, yields an empty list.
        /// </summary>
        public List<MyPaiKeMessage> GetMySourcePlanList(int cId)
        {
            List<MyPaiKeMessage> list = new List<MyPaiKeMessage>();
            list.Clear();
            oleString = MyoleString + fileName;
            OleDbConnection oleDbConnection = new OleDbConnection(oleString);
            try
            {
                oleDbConnection.Open();
                // Same filter text as in GetMySourceCount, so the two stay consistent only if both
                // are changed together.
                OleDbCommand oleDbCommand = new OleDbCommand(String.Format("select * from MySourcePlanList where ClassId={0};", cId), oleDbConnection);
                oleDbCommand.ExecuteNonQuery();//执行
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {//逐行读取，如果有数据返回true，将光标挪到下一行，如果没有返回false，表示已经读取完了
                    int Id = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("Id"));
                    String MyClass = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyClass"));
                    int ClassId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("ClassId"));
                    String MyTeacher = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyTeacher"));
                    int TeacherId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("TeacherId"));
                    String MySource = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MySource"));
                    int SourceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("SourceId"));
                    String MyPlace = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("MyPlace"));
                    int PlaceId = oleDbDataReader.GetInt32(oleDbDataReader.GetOrdinal("PlaceId"));

                    list.Add(new MyPaiKeMessage(Id, MyClass, ClassId, MyTeacher, TeacherId, MySource, SourceId, MyPlace, PlaceId));
                }
            }
            catch (Exception ex)
            {
                // Partial results are dropped so the caller never receives some of a class's rows
                // without the rest.
                list.Clear();
                MessageBox.Show(ex.Message);
            }
            finally
            {
                oleDbConnection.Close();
            }
            return list;
        }


    }
}
