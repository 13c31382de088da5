using System.Data;
using CoreFormModel;
using CoreInfo;
using Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Page calculations as the form pages run them when the user leaves a field
    /// (ProcessControl) or the page is summed (SumAll), on values in a form model. Each page
    /// works on the test's model, as a page of the program works on the program's.
    /// </summary>
    public class FormPagesTests
    {
        private static FormModel ModelWith(long formNo, int pages)
        {
            FormModel model = new FormModel();
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = 1;
            for (int i = 0; i < pages; i++)
            {
                form.CreateStaticPage(formNo * 1000 + i * 5, 1);
            }
            model.Formlist.Add(form);
            return model;
        }

        private class MileageLog : P_KORJOURNALSPEC_1
        {
            private readonly FormModel model;

            public MileageLog(FormModel model) : base(850000, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class K4Dialog : P_K4DIALOG_2
        {
            private readonly FormModel model;

            public K4Dialog(FormModel model) : base(226005, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class K4Page2 : P_K4_2
        {
            private readonly FormModel model;

            public K4Page2(FormModel model) : base(225005, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private class Bk10Page2 : P_BK10_2
        {
            private readonly FormModel model;

            public Bk10Page2(FormModel model) : base(620005, 1)
            {
                this.model = model;
            }

            public override FormModel FormModel
            {
                get { return model; }
            }
        }

        private static DataTable Transactions(params string[][] rows)
        {
            DataTable table = new DataTable("Transaktioner");
            foreach (string column in new[] { "Namn", "Datum", "Tid", "Händelse", "Antal", "Pris/Styck", "Courtage", "Anskaffningspris" })
            {
                table.Columns.Add(column, typeof(string));
            }
            foreach (string[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void MileageLogRowsGiveTheirDistanceAndTheTotal()
        {
            MileageLog page = new MileageLog(ModelWith(850, 1));
            page.SetField(850000014, 12000.0);
            page.SetField(850000015, 12350.0);
            page.ProcessControl(850000015);
            page.SetField(850000024, 12350.0);
            page.SetField(850000025, 12400.0);
            page.ProcessControl(850000024);

            Assert.Equal(350, page.GetField(850000016));
            Assert.Equal(50, page.GetField(850000026));
            Assert.Equal(400, page.GetField(850000236));
        }

        [Fact]
        public void K4RowSplitsTheResultIntoGainOrLoss()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005172, 10000.0);
            page.SetField(226005173, 12500.0);
            page.ProcessControl(226005172);

            Assert.Equal(0, page.GetField(226005174));
            Assert.Equal(2500, page.GetField(226005175));
        }

        [Fact]
        public void K4DittoMarkCopiesTheRowAbove()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005170, "Aktie AB");
            page.SetField(226005177, "\"");
            page.ProcessControl(226005177);

            Assert.Equal("Aktie AB", page.GetXField(226005177));
        }

        [Fact]
        public void K4DateColumnIsWrittenOutOrCleared()
        {
            K4Dialog page = new K4Dialog(ModelWith(226, 2));
            page.SetField(226005171, "130215");
            page.ProcessControl(226005171);
            page.SetField(226005178, "20131345");
            page.ProcessControl(226005178);

            Assert.Equal("2013-02-15", page.GetXField(226005171));
            Assert.Equal("", page.GetXField(226005178));
        }

        [Fact]
        public void Bk10PageTwoTakesTheShareOfTheRemainder()
        {
            FormModel model = ModelWith(620, 2);
            Bk10Page2 page = new Bk10Page2(model);
            page.SetField(620005001, 100000.0);
            page.SetField(620005002, 20000.0);
            page.SetField(620005003, 10000.0);
            page.SetField(620005012, 1.0);
            page.SetField(620005013, 4.0);
            page.SetField(620000208, 5000.0);
            page.SumAll();

            Assert.Equal(70000, page.GetField(620005010));
            Assert.Equal(17500, page.GetField(620005014));
            Assert.Equal(17500, page.GetField(620005051));
            Assert.Equal(22500, page.GetField(620005053));
        }

        [Fact]
        public void K4AverageCostFollowsThePurchasesUpToTheSaleDate()
        {
            DataTable table = Transactions(
                new[] { "Aktie AB", "2013-03-01", "10:00", "Köp", "100", "13", "0", "1350" },
                new[] { "Aktie AB", "2013-01-10", "10:00", "Köp", "100", "10", "50", "" },
                new[] { "Annan AB", "2013-02-01", "10:00", "Köp", "100", "99", "0", "9900" },
                new[] { "Aktie AB", "2013-04-01", "10:00", "Sälj", "-50", "20", "0", "" },
                new[] { "Aktie AB", "2013-06-01", "10:00", "Köp", "50", "18", "0", "900" });
            double average;

            Assert.True(P_K4DIALOG.GetAverageCost(table, "Aktie AB", "2013-05-01", out average));
            Assert.Equal(12, average, 6);
            Assert.True(P_K4DIALOG.GetAverageCost(table, "Aktie AB", "", out average));
            Assert.Equal(13.5, average, 6);
        }

        [Fact]
        public void K4AverageCostStartsOverAfterTheHoldingIsSoldAndNeedsAPurchase()
        {
            DataTable table = Transactions(
                new[] { "Aktie AB", "2013-01-10", "10:00", "Köp", "10", "10", "0", "100" },
                new[] { "Aktie AB", "2013-02-10", "10:00", "Sälj", "-10", "12", "0", "" },
                new[] { "Aktie AB", "2013-03-10", "10:00", "Köp", "10", "30", "0", "300" },
                new[] { "Sålt AB", "2013-03-10", "10:00", "Sälj", "-10", "30", "0", "" });
            double average;

            Assert.True(P_K4DIALOG.GetAverageCost(table, "Aktie AB", "2013-12-31", out average));
            Assert.Equal(30, average, 6);
            Assert.False(P_K4DIALOG.GetAverageCost(table, "Sålt AB", "2013-12-31", out average));
        }

        [Fact]
        public void K4ImportReplacesSectionARowsWithTheSalesOfTypeA()
        {
            DataTable k4 = new DataTable("K4");
            foreach (string column in new[] { "Datum", "Antal", "Beteckning", "Fpris", "Omkbelopp", "Vinst", "Forlust", "Typ" })
            {
                k4.Columns.Add(column, typeof(string));
            }
            k4.Rows.Add("2013-02-01", "100", "Aktie AB", "1500.4", "-1200", "300", "0", "A");
            k4.Rows.Add("2013-03-01", "10", "Obligation", "900", "1000", "0", "-100", "C");
            k4.Rows.Add("2013-04-01", "50", "Annan AB", "800", "1000.6", "0", "-201", "A");
            for (int i = 0; i < 9; i++)
            {
                k4.Rows.Add("2013-05-01", "1", "Rad " + i, "10", "5", "5", "0", "A");
            }
            K4Page2 page = new K4Page2(ModelWith(225, 2));

            P_K4_1.FillSectionA(page, k4);

            Assert.Equal(100, page.GetField(225000008));
            Assert.Equal("Aktie AB", page.GetXField(225000009));
            Assert.Equal(1500, page.GetField(225000010));
            Assert.Equal(1200, page.GetField(225000011));
            Assert.Equal(300, page.GetField(225000012));
            Assert.Equal(0, page.GetField(225000013));
            Assert.Equal("2013-02-01", page.GetXField(225000014));
            Assert.Equal("Annan AB", page.GetXField(225000016));
            Assert.Equal(0, page.GetField(225000019));
            Assert.Equal(201, page.GetField(225000020));
            Assert.Equal("Rad 6", page.GetXField(225000065));
            Assert.Equal(5, page.GetField(225000068));
            Assert.Equal("", page.GetXField(225000071));

            k4.Rows.RemoveAt(2);
            k4.Rows.RemoveAt(1);
            foreach (DataRow row in k4.Select("Typ = 'A' AND Beteckning <> 'Aktie AB'"))
            {
                k4.Rows.Remove(row);
            }
            P_K4_1.FillSectionA(page, k4);

            Assert.Equal("Aktie AB", page.GetXField(225000009));
            Assert.Equal("", page.GetXField(225000016));
            Assert.Equal("", page.GetXField(225000064));
        }
    }
}
