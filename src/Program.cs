/*
 * Reads a database path from the command line and hands it to MyPaiKe. It prints each class's
 * lesson count and lessons, then the timetable passed through GetSortList, the out table, and the
 * subject/teacher and teacher name lists.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApp1
{
    static class Program
    {
        [STAThread]
        static void Main(String[] args)
        {
            // Without an argument the program prints usage and exits before any database access.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: WindowsFormsApp1.exe <database file>");
                return;
            }
            MyPaiKe myPaiKe = new MyPaiKe();
            myPaiKe.FileName = args[0];

            int classCount = myPaiKe.GetMyClassCount();
            Console.WriteLine("classes: " + classCount);
            for (int cId = 0; cId < classCount; ++cId)
            {
                Console.WriteLine("class " + cId + ": " + myPaiKe.GetMySourceCount(cId) + " lessons");
                Print(myPaiKe.GetMySourcePlanList(cId));
            }

            List<MyPaiKeMessage> timetable = myPaiKe.GetMySourcePlanList();
            // The array length is taken before GetSortList, because that call empties the list it
            // is given. Taking Count afterwards would give zero.
            int[] ii = new int[timetable.Count];
            Console.WriteLine("timetable:");
            Print(myPaiKe.GetSortList(timetable));
            Console.WriteLine("out table:");
            Print(myPaiKe.GetMyOutTable());
            Console.WriteLine("subject teacher: " + String.Join(", ", myPaiKe.GetMyPaiKeSourceNameList(ii).ToArray()));
            Console.WriteLine("teachers: " + String.Join(", ", myPaiKe.GetMyPaiKeTeacherNameList(ii).ToArray()));
        }

        static void Print(List<MyPaiKeMessage> list)
        {
            foreach (MyPaiKeMessage m in list)
            {
                Console.WriteLine(String.Join(" ", m.Id, m.MyClass, m.ClassId, m.MyTeacher, m.TeacherId, m.MySource, m.SourceId, m.MyPlace, m.PlaceId));
            }
        }
    }
}
