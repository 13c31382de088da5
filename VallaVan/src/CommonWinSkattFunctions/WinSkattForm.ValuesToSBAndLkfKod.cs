/*
 * Copies taxpayer base data and municipal tax rates into the fields of forms 900, 910, 905, 915,
 * 920 and 925, and provides the helpers those forms rely on. It also maps parish-related LKF codes
 * to replacement codes, tests personal numbers against fixed birth-year limits, and splits
 * depreciation rows between the current and earlier tax years. The summing helpers walk every
 * multiple of a child form that FormModel links to a father form and add selected numeric fields.
 * Most values come from the shared WinSkattMain.Instance singleton, so its BasInfo and AppData
 * must be loaded before any of these methods run.
 */
using System;

namespace CommonWinSkattFunctions {
	public partial class WinSkattForm : CoreMainForm.MainForm {
		/// <summary>
		/// Fills the form chosen by aPageNo (1 to 6) with base data, and only when FormExist
		/// reports that form. Any other page number writes nothing. Every field written belongs to
		/// the chosen form, and each field number starts with that form's number, for example
		/// 900000001 on form 900.
		/// </summary>
		public void SetValuesToSB(long aPageNo) {
			string Namn;
			string PersNr;
			string Address;
			string Postnr;
			string Kommun;
			string Forsamling;
			string LKFkod;
			bool KyrkFlagga;
			string RakenAr;
			double dSeen = 0;
			double dNow2013 = 0;
			double dNow2014 = 0;
			double dIsDead2013 = 0;
			double dIsDead2014 = 0;
			double dTjKyrka = 0;
			double inkoAr = 0;

			// All base values are read up front for every page, although pages 3 to 6 use only the
			// name, the personal number and RakenAr.
			Namn = WinSkattMainClass.WinSkattMain.Instance.BasInfo.Name;
			PersNr = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			Address = WinSkattMainClass.WinSkattMain.Instance.BasInfo.StreetAdress;
			Postnr = WinSkattMainClass.WinSkattMain.Instance.BasInfo.ZipCode;
			Kommun = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).Kommun;
			Forsamling = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).Forsamling;
			LKFkod = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).LkfKod;
			// The bool is stored as 1 or 0 because the fields take numbers, and page 2 later
			// branches on this value.
			inkoAr = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).UseEgenKommunalSkatt ? 1 : 0;
			KyrkFlagga = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).MedlemISvenskaKyrkan;
			RakenAr = ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).RakenAr;

			// Pages 1 and 2 repeat the same death-year test for two fixed years, so a change to
			// the year window has to be made in both places.
			switch ( aPageNo ) {
				case 1:
					if (FormExist(900, 1)) {
						double inkomstAr = 2013;
						// The death-year test only runs when DodsAr is nonzero. With an income
						// year of 2013: DodsAr 2013 sets dIsDead2013, DodsAr 2010 to 2012 sets
						// dNow2013, and DodsAr 2009 or earlier sets dTjKyrka. A DodsAr after 2013
						// sets none of the three flags.
						if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr != 0) {
							if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == inkomstAr) {
								dIsDead2013 = 1;
							} else {
								if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr > inkomstAr - 4 && WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr < inkomstAr) {
									dNow2013 = 1;
								} else {
									if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr <= inkomstAr - 4 && WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr < inkomstAr) {
										dTjKyrka = 1;
									}
								}
							}
						}
						// Every page-1 field is written whether or not the death flags were set,
						// so flags that stay at zero clear any earlier value in their fields.
						SetField(900000001, Namn, 1);
						SetField(900000002, PersNr, 1);
						SetField(900000003, Address, 1);
						SetField(900000004, Postnr, 1);
						SetField(900000005, Kommun, 1);
						SetField(900000006, Forsamling, 1);
						SetField(900000007, LKFkod, 1);
						SetField(900000065, inkoAr, 1);
						SetField(900000016, KyrkFlagga ? 1 : 0, 1);
						SetField(900000014, dSeen, 1);
						SetField(900000015, dNow2013, 1);
						SetField(900000092, dTjKyrka, 1);
						SetField(900000031, dIsDead2013, 1);
						// The three rates for page 1 are taken straight from AppData. Page 2
						// recalculates its rates instead.
						SetField(900000008, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).KommunSkatt, 1);
						SetField(900000105, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).ForsamlingsSkatt, 1);
						SetField(900000104, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).BegravningsSkatt, 1);
					}
					break;

				case 2:
					if (FormExist(910, 1)) {
						// The death-year window here matches page 1 but uses 2014. A death in 2011
						// to 2013 sets dNow2014, and a death in 2010 or earlier sets dTjKyrka.
						double nastaAr = 2014;
						if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr != 0) {
							if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == nastaAr) {
								dIsDead2014 = 1;
							} else {
								if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr > nastaAr - 4 && WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr < nastaAr) {
									dNow2014 = 1;
								} else {
									if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr <= nastaAr - 4 && WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr < nastaAr) {
										dTjKyrka = 1;
									}
								}
							}
						}
						SetField(910000001, Namn, 1);
						SetField(910000002, PersNr, 1);
						SetField(910000003, Address, 1);
						SetField(910000004, Postnr, 1);
						SetField(910000014, dSeen, 1);
						SetField(910000015, dNow2014, 1);
						SetField(910000092, dTjKyrka, 1);
						SetField(910000031, dIsDead2014, 1);
						// The municipality, parish, church flag, LKF code and rates are written
						// only when control 910010053 on form 910 holds 1. Otherwise those fields
						// are left as they were.
						if (GetField(910010053, 1) == 1) {
							SetField(910000005, Kommun, 1);
							SetField(910000006, Forsamling, 1);
							SetField(910000065, inkoAr, 1);
							SetField(910000016, KyrkFlagga ? 1 : 0, 1);
							// The stored LKF code goes through CheckValidLkfKod first, so a code
							// listed there is searched for under its replacement, or as an empty
							// string when the mapping returns "".
							string aNewLKFkod = CheckValidLkfKod(((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).LkfKod);
							// The warning appears only when the search returns false and the
							// stored code is not empty. Execution then continues and reads
							// whatever values KommunSkatt holds.
							if (!WinSkattDialogs.KommunSkatt.SearchDataTable(Kommun, "", aNewLKFkod, true, true, false, true) && ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).LkfKod.Length != 0) {
								CoreSharedResources.Dialogs.QuickMessage.Show("LKF-kod kan inte hämtas från Basuppgifterna till dialogen för Kommun och grunddata för inkomstår 2014 Det kan bero på att församlingen delats upp i flera. Du måste välja ny kommun och församling under knappen Kommun/Grunddata", "BL Skatt 2013.13.106", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Warning, false, "");
							}
							// The three rates arrive as strings on WinSkattDialogs.KommunSkatt and
							// are converted with StringToDouble before any arithmetic.
							double dKommSkatt = CoreCommonTypes.FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Skattesats);
							double dKyrkSkatt = CoreCommonTypes.FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.KyrkoAvgift);
							double dBegravSkatt = CoreCommonTypes.FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Begravningsavgift);
							// The LKF code written to page 2 is the one KommunSkatt holds, which
							// can differ from the code stored in AppData.
							SetField(910000007, WinSkattDialogs.KommunSkatt.LKFkod, 1);
							// When the own-municipal-tax option is off, field 910000008 gets
							// Skattesats minus both fees. For example, 32.50 - 1.20 - 0.25 gives
							// 31.05. When the option is on, the three values stored in AppData are
							// copied unchanged.
							if (inkoAr == 0) {
								SetField(910000008, dKommSkatt - dKyrkSkatt - dBegravSkatt, 1);
								SetField(910000105, dKyrkSkatt, 1);
								SetField(910000104, dBegravSkatt, 1);
							} else {
								SetField(910000008, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).KommunSkatt, 1);
								SetField(910000105, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).ForsamlingsSkatt, 1);
								SetField(910000104, ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).BegravningsSkatt, 1);
							}
						}
					}
					break;

				case 3:
					if (FormExist(905, 1)) {
						// Att observera på samtliga detta är att namn och pnr hämtas från Basuppgifterna skall göras i samtliga dialoger som skall skriva ut
						SetField(905000013, Namn, 1);
						SetField(905000014, PersNr, 1);
						// RakenAr values shorter than eight characters leave field 905000021
						// untouched. Otherwise its first eight characters are parsed as a number,
						// so "ABCDEFGH-..." is stored as the numeric value of "ABCDEFGH". Pages 4
						// to 6 repeat this step for forms 915, 920 and 925.
						if (RakenAr.Length >= 8) {
							string aTmp = RakenAr.Substring(0, 8);
							SetField(905000021, CoreCommonTypes.FormatString.StringToDouble(aTmp), 1);
						}
					}
					break;

				case 4:
					if (FormExist(915, 1)) {
						SetField(915000013, Namn, 1);
						SetField(915000014, PersNr, 1);
						if (RakenAr.Length >= 8) {
							string aTmp = RakenAr.Substring(0, 8);
							SetField(915000021, CoreCommonTypes.FormatString.StringToDouble(aTmp), 1);
						}
					}
					break;

				case 5:
					if (FormExist(920, 1)) {
						SetField(920000013, Namn, 1);
						SetField(920000014, PersNr, 1);
						if (RakenAr.Length >= 8) {
							string aTmp = RakenAr.Substring(0, 8);
							SetField(920000021, CoreCommonTypes.FormatString.StringToDouble(aTmp), 1);
						}
					}
					break;

				case 6:
					if (FormExist(925, 1)) {
						SetField(925000013, Namn, 1);
						SetField(925000014, PersNr, 1);
						if (RakenAr.Length >= 8) {
							string aTmp = RakenAr.Substring(0, 8);
							SetField(925000021, CoreCommonTypes.FormatString.StringToDouble(aTmp), 1);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Returns a replacement LKF code for listed codes, "" for some listed codes, and the input
		/// unchanged for any other code, including null. Each comparison is exact and
		/// case-sensitive, so a code with surrounding spaces falls through unchanged.
		/// </summary>
		public string CheckValidLkfKod(string LkfKod, bool isPreviousYear = false) {
			// The default mode checks the full list. Both "" results and replacement codes exist
			// only in this branch.
			if (!isPreviousYear) {
				string str = LkfKod;
				// Each code listed here is returned as an empty string. SetValuesToSB then passes
				// that empty string to KommunSkatt.SearchDataTable as the code to search for.
				if (str == "078017") {
					return "";
				}
				else if (str == "108303") {
					return "";
				}
				else if (str == "128001") {
					return "";
				}
				else if (str == "128004") {
					return "";
				}
				else if (str == "128005") {
					return "";
				}
				else if (str == "128021") {
					return "";
				}
				else if (str == "128017") {
					return "";
				}
				else if (str == "128018") {
					return "";
				}
				else if (str == "128019") {
					return "";
				}
				else if (str == "128003") {
					return "";
				}
				else if (str == "128009") {
					return "";
				}
				else if (str == "128014") {
					return "";
				}
				else if (str == "048001") {
					return "048002";
				}
				else if (str == "058006") {
					return "058005";
				}
				else if (str == "058007") {
					return "058005";
				}
				else if (str == "066212") {
					return "066210";
				}
				else if (str == "066213") {
					return "066210";
				}
				else if (str == "066214") {
					return "066216";
				}
				else if (str == "066215") {
					return "066216";
				}
				else if (str == "066504") {
					return "066503";
				}
				else if (str == "066505") {
					return "066503";
				}
				else if (str == "078028") {
					return "078001";
				}
				else if (str == "078029") {
					return "078001";
				}
				else if (str == "078030") {
					return "078001";
				}
				else if (str == "078009") {
					return "078008";
				}
				else if (str == "078010") {
					return "078008";
				}
				else if (str == "078011") {
					return "078008";
				}
				else if (str == "078027") {
					return "078018";
				}
				else if (str == "125605") {
					return "125606";
				}
				else if (str == "126611") {
					return "128002";
				}
				else if (str == "129036") {
					return "129029";
				}
				else if (str == "129303") {
					return "131501";
				}
				else if (str == "129309") {
					return "131501";
				}
				else if (str == "131502") {
					return "131501";
				}
				else if (str == "131503") {
					return "131501";
				}
				else if (str == "138321") {
					return "138320";
				}
				else if (str == "145202") {
					return "145201";
				}
				else if (str == "145203") {
					return "145201";
				}
				else if (str == "145204") {
					return "145201";
				}
				else if (str == "145205") {
					return "145206";
				}
				else if (str == "145207") {
					return "145206";
				}
				else if (str == "146502") {
					return "146503";
				}
				else if (str == "148026") {
					return "148034";
				}
				else if (str == "148027") {
					return "148034";
				}
				else if (str == "149004") {
					return "149006";
				}
				else if (str == "149005") {
					return "149006";
				}
				else if (str == "149603") {
					return "149601";
				}
				else if (str == "149604") {
					return "149601";
				}
				else if (str == "188018") {
					return "188016";
				}
				else if (str == "190702") {
					return "190701";
				}
				else if (str == "196103") {
					return "196101";
				}
				else if (str == "213206") {
					return "213205";
				}
				else if (str == "213201") {
					return "213205";
				}
				else if (str == "218403") {
					return "218401";
				}
				else if (str == "228413") {
					return "228411";
				}
				else if (str == "238011") {
					return "238002";
				}
				else if (str == "238003") {
					return "238002";
				}
				else if (str == "078002") {
					return "078007";
				}
				else if (str == "038205") {
					return "038211";
				}
				else if (str == "036004") {
					return "036003";
				}
				else if (str == "018018") {
					return "018019";
				}
				else if (str == "018028") {
					return "018019";
				}
				else if (str == "018802") {
					return "018803";
				}
				else if (str == "038119") {
					return "038117";
				}
				else if (str == "056202") {
					return "056201";
				}
				else if (str == "056203") {
					return "056201";
				}
				else if (str == "056204") {
					return "056201";
				}
				else if (str == "068314") {
					return "068313";
				}
				else if (str == "138004") {
					return "138003";
				}
				else if (str == "138008") {
					return "138003";
				}
				else if (str == "138413") {
					return "138401";
				}
				else if (str == "138411") {
					return "138412";
				}
				else if (str == "176302") {
					return "176301";
				}
				else if (str == "218208") {
					return "218209";
				}
				else if (str == "231302") {
					return "231301";
				}
			} else {
				// The previous-year list is shorter. Each code it contains also appears in the
				// default list with the same replacement, so the previous-year mode can never
				// return "".
				string str = LkfKod;
				if (str == "018018") {
					return "018019";
				}
				else if (str == "018028") {
					return "018019";
				}
				else if (str == "018802") {
					return "018803";
				}
				else if (str == "038119") {
					return "038117";
				}
				else if (str == "056202") {
					return "056201";
				}
				else if (str == "056203") {
					return "056201";
				}
				else if (str == "056204") {
					return "056201";
				}
				else if (str == "068314") {
					return "068313";
				}
				else if (str == "138004") {
					return "138003";
				}
				else if (str == "138008") {
					return "138003";
				}
				else if (str == "138413") {
					return "138401";
				}
				else if (str == "138411") {
					return "138412";
				}
				else if (str == "176302") {
					return "176301";
				}
				else if (str == "218208") {
					return "218209";
				}
				else if (str == "231302") {
					return "231301";
				}
			}
			// This point is reached when no listed code matched in the chosen mode, and the input
			// is returned unchanged.
			return LkfKod;
		}

		/// <summary>
		/// An empty pNo is replaced by the personal number in BasInfo. The first two characters are
		/// read as the two-digit birth year, and the century comes from BornAfter2000. For example,
		/// "47..." becomes 1947, which is before 1948 and gives true.
		/// </summary>
		public bool IsPensionar(string pNo = "") {
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			// The over-hundred check comes first because the century below only tells 19 from 20.
			if (OverHundredYearsOld(pNo))
				return true;
			else {
				if (pNo.Length > 2) {
					// A personal number of two characters or fewer never reaches this line and
					// gives false, unless OverHundredYearsOld already returned true for it.
					string aBirthYear = (BornAfter2000(pNo) ? "20" : "19") + pNo.Substring(0, 2);
					return CoreCommonTypes.FormatString.StringToDouble(aBirthYear) < CoreCommonTypes.FormatString.StringToDouble("1948");
				}
				else
					return false;
			}
		}
		// Nedanstående funktion tar in ett personnr och kontrollerar ifall denna person är undantagen pension.
		public static bool IsUndantagPension(string pNo = "") {
			// Unlike IsPensionar, this method always uses the century 19 and never calls
			// OverHundredYearsOld. As a result only birth years 1938 to 1947 give true: "38..." is
			// accepted, while "37..." and "48..." are not.
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			string aBirthYear = "";
			// When pNo has two characters or fewer, aBirthYear stays empty and is still passed to
			// StringToDouble.
			if (pNo.Length > 2)
				aBirthYear = "19" + pNo.Substring(0, 2);
			double BirthYear = CoreCommonTypes.FormatString.StringToDouble(aBirthYear);
			double LastYear = CoreCommonTypes.FormatString.StringToDouble("1948");
			bool returnValue = BirthYear < LastYear && BirthYear > CoreCommonTypes.FormatString.StringToDouble("1937");
			return returnValue;
		}
		// Nedanstående funktion tar in ett personnr och kontrollerar denna persons ålder och returnerar true ifall denna är högst 26 år under inkomståret
		public bool IsUngdom(string pNo = "") {
			// A person OverHundredYearsOld reports as over a hundred is never counted as young.
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			if (OverHundredYearsOld(pNo))
				return false;
			else {
				string aBirthYear = "";
				if (pNo.Length > 2) {
					if (BornAfter2000(pNo))
						aBirthYear = "20";
					else
						aBirthYear = "19";
					aBirthYear += pNo.Substring(0, 2);
					// The limit is 2013 minus 26, which is 1987, so birth years 1987 and later
					// give true. For example, "87..." without the after-2000 flag becomes 1987 and
					// is accepted, while "86..." becomes 1986 and is rejected.
					double birthYear = CoreCommonTypes.FormatString.StringToLong(aBirthYear);
					double OverTwentyFour = CoreCommonTypes.FormatString.StringToLong("2013") - 26;
					return birthYear >= OverTwentyFour;
				}
				return false;
			}
		}
		// Nedanstående funktion kontrollerar för inkomstår 2014 ifall denna person är pensionär
		public bool IsPensionarNextYear(string pNo = "") {
			// This is the same test as IsPensionar, moved one year forward: a birth year before
			// 1949 counts, so a birth in 1948 gives true here and false in IsPensionar.
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			if (OverHundredYearsOld(pNo))
				return true;
			else {
				if (pNo.Length > 2) {
					string aBirthYear = (BornAfter2000(pNo) ? "20" : "19") + pNo.Substring(0, 2);
					// The comparison uses StringToLong rather than StringToDouble, so both birth
					// years are compared as whole numbers.
					return CoreCommonTypes.FormatString.StringToLong(aBirthYear) < CoreCommonTypes.FormatString.StringToLong("1949");
				}
				else
					return false;
			}
		}
		// Nedanstående funktion kontrollerar för nästkommande inkomstår 2014 ifall det gäller en undantagen pension returnerar true ifall detta gäller annars false.
		public static bool IsUndantagPensionNextYear(string pNo = "") {
			// As in IsUndantagPension, the century is always 19, but the upper limit is 1949.
			// Birth years 1938 to 1948 give true, and a number such as "48..." is accepted here
			// but not by IsUndantagPension.
			string aBirthYear = "";
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			if (pNo.Length > 2)
				aBirthYear = "19" + pNo.Substring(0, 2);
			double BirthYear = CoreCommonTypes.FormatString.StringToDouble(aBirthYear);
			double LastYear = CoreCommonTypes.FormatString.StringToDouble("1949");
			bool returnValue = BirthYear < LastYear && BirthYear > CoreCommonTypes.FormatString.StringToDouble("1937");
			return returnValue;
		}
		// Nedanstående funktion kontrollerar för nästkommande inkomstår 2014 ifall denna person är ungdom högst 26 år
		public bool IsUngdomNextYear(string pNo = "") {
			if (pNo.Length == 0)
				pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
			if (OverHundredYearsOld(pNo))
				return false;
			else {
				if (pNo.Length > 2) {
					string birthYear = "";
					if (BornAfter2000(pNo))
						birthYear = "20" + pNo.Substring(0, 2);
					else
						birthYear = "19" + pNo.Substring(0, 2);
					double BirthYear = CoreCommonTypes.FormatString.StringToLong(birthYear);
					// The limit is 2014 minus 26, which is 1988, so birth years 1988 and later
					// give true. A short personal number gives false.
					double OverTwentyFour = CoreCommonTypes.FormatString.StringToLong("2014") - 26;
					return BirthYear >= OverTwentyFour;
				}
				return false;
			}
		}
		/// <summary>
		/// Resets all five totals, then adds up the depreciation values from every multiple of
		/// ChildFormNo that FormModel links to the current multiple of FatherFormNo. The child form
		/// number selects the reader used.
		/// </summary>
		public void GetAvskrValues(long FatherFormNo, long ChildFormNo, ref double d1, ref double d2, ref double d3, ref double d4, ref double d5) {
			long MultNo1 = 0;
			double d1_ = 0;
			double d2_ = 0;
			double d3_ = 0;
			double d4_ = 0;
			double d5_ = 0;

			d1 = 0;
			d2 = 0;
			d3 = 0;
			d4 = 0;
			d5 = 0;
			// The loop follows the child multiples until GetNextMultNoInForm returns 0. A child
			// form with no multiples leaves all totals at 0.
			for (MultNo1 = GetFirstMultNoInForm(ChildFormNo); MultNo1 != 0; MultNo1 = GetNextMultNoInForm(ChildFormNo, MultNo1)) {
				// The link is tested against GetMultNo(), the father multiple that is current at
				// the time of the call, not against every father multiple.
				if (FormModel.IsLinkedTo(ChildFormNo, MultNo1, FatherFormNo, GetMultNo())) {
					// Only child forms 510, 515 and 525 are read, and any other child form adds
					// nothing. d5 is filled only by form 525, so it stays 0 for 510 and 515.
					switch (ChildFormNo) {
						case 510:
							GetAvskrValues1110J(MultNo1, ref d1_, ref d2_, ref d3_, ref d4_);
							d1 = d1 + d1_; d2 = d2 + d2_; d3 = d3 + d3_; d4 = d4 + d4_;
							break;
						case 515:
							GetAvskrValues1110R(MultNo1, ref d1_, ref d2_, ref d3_, ref d4_);
							d1 = d1 + d1_; d2 = d2 + d2_; d3 = d3 + d3_; d4 = d4 + d4_;
							break;
						case 525:
							GetAvskrValues1150(MultNo1, ref d1_, ref d2_, ref d3_, ref d4_, ref d5_);
							d1 = d1 + d1_; d2 = d2 + d2_; d3 = d3 + d3_; d4 = d4 + d4_; d5 = d5 + d5_;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Reads 20 depreciation rows from one multiple of form 510. Each row's amount is added to
		/// d2 when the row's date falls in the current tax year and to d1 otherwise, and d3 and d4
		/// are read from two fixed fields.
		/// </summary>
		public void GetAvskrValues1110J(long multNo, ref double d1, ref double d2, ref double d3, ref double d4) {
			int i;
			bool KalenderAr = false;

			d1 = 0;
			d2 = 0;
			d3 = 0;
			d4 = 0;
			string xFldVal = "";
			// The calendar-year decision is made once, before the loop, and is applied to every
			// row.
			if (IsKalendarYear("")) {
				KalenderAr = true;
			}

			// Each row is 8 fields wide: a date at the base field and amounts at base+2 and
			// base+3. The 20th row's date therefore sits at 510000011 + 19 × 8 = 510000163.
			long fieldNo1 = 510000011;
			for (i = 1; i < 21; i++) {
				xFldVal = GetXField(fieldNo1, multNo, null);
				// A four-character year "YYYY" becomes "YYYY-01-01", and any ten-character text is
				// reduced to its digits at positions 0–3, 5–6 and 8–9. For example, "YYYY-01-01"
				// becomes "YYYY0101". Text of any other length becomes "", and its row is counted
				// in d1, because IsCurrentBeskattningsArBasUpg gets no usable date.
				if (xFldVal.Length == 4)
					xFldVal = xFldVal + "-01-01";
				if (xFldVal.Length == 10) {
					xFldVal = xFldVal.Substring(0, 4) + xFldVal.Substring(5, 2) + xFldVal.Substring(8, 2);
				} else {
					xFldVal = "";
				}

				// The row amount is the sum of base+2 and base+3, and it goes entirely to either
				// d2 or d1, never split between them.
				if (IsCurrentBeskattningsArBasUpg(xFldVal, KalenderAr))
					d2 = d2 + GetField(fieldNo1 + 2, multNo, null) + GetField(fieldNo1 + 3, multNo, null);
				else
					d1 = d1 + GetField(fieldNo1 + 2, multNo, null) + GetField(fieldNo1 + 3, multNo, null);
				fieldNo1 = fieldNo1 + 8;
			}
			// d3 and d4 come from fixed fields after the last row and are not added up over rows.
			d3 = GetField(510000172, multNo, null); d4 = GetField(510000173, multNo, null);
		}
		/// <summary>
		/// Uses the same current-year split as GetAvskrValues1110J but reads form 515. Here the row
		/// date is passed as it stands, with no reformatting, and each row has a single amount at
		/// base+1.
		/// </summary>
		public void GetAvskrValues1110R(long multNo, ref double d1, ref double d2, ref double d3, ref double d4) {
			int i;
			bool KalenderAr = false;

			d1 = 0;
			d2 = 0;
			d3 = 0;
			d4 = 0;

			if (IsKalendarYear("")) {
				KalenderAr = true;
			}

			// The rows are 7 fields apart, so the 20 rows start at 515000018, 515000025 and so on
			// up to 515000151.
			long fieldNo1 = 515000018;
			for (i = 1; i < 21; i++) {
				if (IsCurrentBeskattningsArBasUpg(GetXField(fieldNo1, multNo, null), KalenderAr))
					d2 = d2 + GetField(fieldNo1 + 1, multNo, null);
				else
					d1 = d1 + GetField(fieldNo1 + 1, multNo, null);
				fieldNo1 = fieldNo1 + 7;
			}
			d3 = GetField(515000171, multNo, null); d4 = GetField(515000172, multNo, null);
		}
		/// <summary>
		/// Reads 22 rows of form 525, each 10 fields wide, starting at 525000102. The last row
		/// therefore starts at 525000312, and d3 and d4 come from 525000324 and 525000325.
		/// </summary>
		public void GetAvskrValues1150(long multNo, ref double d1, ref double d2, ref double d3, ref double d4, ref double d5) {
			int i;
			bool KalenderAr = false;

			d1 = 0;
			d2 = 0;
			d3 = 0;
			d4 = 0;
			d5 = 0;

			if (IsKalendarYear("")) {
				KalenderAr = true;
			}

			long fieldNo1 = 525000102;
			for (i = 1; i < 23; i++) {
				// For a current-year row, base+2 is added to d2 and base+3 is added separately to
				// d5.
				if (IsCurrentBeskattningsArBasUpg(GetXField(fieldNo1, multNo, null), KalenderAr))
				{
					d2 = d2 + GetField(fieldNo1 + 2, multNo, null);
					d5 = d5 + GetField(fieldNo1 + 3, multNo, null);
				} else
					d1 = d1 + GetField(fieldNo1 + 2, multNo, null) - GetField(fieldNo1 + 3, multNo, null);
				fieldNo1 = fieldNo1 + 10;
			}
			d3 = GetField(525000324, multNo, null); d4 = GetField(525000325, multNo, null);
		}

		/// <summary>
		/// Looks up the context-popup button status for the current form and multiple.
		/// contextPanelCtrl and index are passed on unchanged.
		/// </summary>
		public bool IsStatusChanged(string contextPanelCtrl, long index) {
			long multNo = GetMultNo();
			long formNo = GetFormNo();
			return WinSkattMainClass.WinSkattMain.Instance.AppData.GetContextPopupButtonStatus(formNo, multNo, contextPanelCtrl, index);
		}

		/// <summary>
		/// Decides whether a date belongs to the current tax year. With a RakenAr of at least 17
		/// characters and kalenderAr false, it checks the date against RakenAr's start and end.
		/// Otherwise it returns true only for a calendar year whose date ConvertDateToYear maps to
		/// "2013".
		/// </summary>
		public static bool IsCurrentBeskattningsArBasUpg(string date, bool kalenderAr) {
			string kalenderar = CoreCommonTypes.Date.ConvertDateToYear(date);
			string RakenAr = WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr;
			string startDate = "";
			string endDate = "";
			// The fiscal range is used only when kalenderAr is false. For example, with RakenAr
			// "SSSSSSSS-EEEEEEEE", the start is SSSSSSSS, the end is EEEEEEEE, and the character
			// between them is skipped.
			if (RakenAr.Length > 16 && !kalenderAr) {
				startDate = RakenAr.Substring(0, 8);
				endDate = RakenAr.Substring(9, 8);
				// The date and both limits are compared as numbers, so the date must be in the
				// same eight-digit form as RakenAr. Both limits are inclusive.
				if (CoreCommonTypes.FormatString.StringToLong(date) >= CoreCommonTypes.FormatString.StringToLong(startDate) && CoreCommonTypes.FormatString.StringToLong(date) <= CoreCommonTypes.FormatString.StringToLong(endDate)) {
					return true;
				}
			} else {
				// This branch also runs for a non-calendar year when RakenAr has 16 characters or
				// fewer. That case always gives false, because the check below also requires
				// kalenderAr.
				if (kalenderar == "2013") {
					if (kalenderAr)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the given controls on one multiple and silently skips any control IsNumericFld
		/// rejects. An empty control list gives 0.
		/// </summary>
		public double SumFieldsMultNo(long multNo, params long[] controlNos) {
			double dSum = 0;
			for (int i = 0; i < controlNos.Length; i++) {
				if (IsNumericFld(controlNos[i], multNo))
					dSum += GetField(controlNos[i], multNo);
			}
			return dSum;
		}

		/// <summary>
		/// For each multiple of the father form that has a Form object, the method adds the numeric
		/// controls of every child multiple linked to it. A child linked to several father
		/// multiples is counted once per link.
		/// </summary>
		public double SumFieldsOnAllConnectedMultiples(long fatherFormNo, long formNo, params long[] controlNos) {
			double dSum = 0;
			long fatherMultNo;
			long fatherFirstMultNo = GetFirstMultNoInForm(fatherFormNo);
			// Father multiples for which FormModel.GetForm returns null are skipped along with all
			// their children.
			for (fatherMultNo = fatherFirstMultNo; fatherMultNo != 0; fatherMultNo = GetNextMultNoInForm(fatherFormNo, fatherMultNo)) {
				CoreFormModel.Form thisForm = FormModel.GetForm(fatherFormNo, fatherMultNo);
				if (thisForm != null) {
					long multNo;
					// The child form's multiples are walked again for each father multiple, so the
					// work grows with the product of the two multiple counts.
					for (multNo = GetFirstMultNoInForm(formNo); multNo != 0; multNo = GetNextMultNoInForm(formNo, multNo)) {
						if (FormModel.IsLinkedTo(formNo, multNo, fatherFormNo, fatherMultNo)) {
							long controlNo;
							for (int i = 0; i < controlNos.Length; i++) {
								controlNo = controlNos[i];
								if (IsNumericFld(controlNo, multNo)) {
									dSum += GetField(controlNo, multNo);
								}
							}
						}
					}
				}
			}
			return dSum;
		}

		/// <summary>
		/// Does the same summing as SumFieldsOnAllConnectedMultiples, but for a single father
		/// multiple.
		/// </summary>
		public double SumFieldsOnAllConnectedMultiplesFatherMultNo(long fatherMultNo, long fatherFormNo, long formNo, params long[] controlNos) {
			double dSum = 0;
			// A fatherMultNo of 0 means the father form's first multiple. If the father form has
			// no multiples either, the result is 0.
			if (fatherMultNo == 0) {
				fatherMultNo = GetFirstMultNoInForm(fatherFormNo);
			}
			if (fatherMultNo != 0) {
				long multNo;
				CoreFormModel.Form thisForm = FormModel.GetForm(fatherFormNo, fatherMultNo);
				if (thisForm != null) {
					for (multNo = GetFirstMultNoInForm(formNo); multNo != 0; multNo = GetNextMultNoInForm(formNo, multNo)) {
						if (FormModel.IsLinkedTo(formNo, multNo, fatherFormNo, fatherMultNo)) {
							long controlNo;
							for (int i = 0; i < controlNos.Length; i++) {
								controlNo = controlNos[i];
								if (IsNumericFld(controlNo, multNo)) {
									dSum += GetField(controlNo, multNo);
								}
							}
						}
					}
				}
			}
			return dSum;
		}

		/// <summary>
		/// Adds ControlNo over all linked child multiples whose CheckControlNo text is exactly "X".
		/// Any other text, including "x" or an empty field, is skipped.
		/// </summary>
		public double SumSpecialFieldsOnAllMultiples(long fatherFormNo, long formNo, long CheckControlNo, long ControlNo) {
			double dSum = 0;
			long fatherMultNo;
			long fatherFirstMultNo = GetFirstMultNoInForm(fatherFormNo);
			for (fatherMultNo = fatherFirstMultNo; fatherMultNo != 0; fatherMultNo = GetNextMultNoInForm(fatherFormNo, fatherMultNo)) {
				CoreFormModel.Form thisForm = FormModel.GetForm(fatherFormNo, fatherMultNo);
				if (thisForm != null) {
					long multNo;
					for (multNo = GetFirstMultNoInForm(formNo); multNo != 0; multNo = GetNextMultNoInForm(formNo, multNo)) {
						if (FormModel.IsLinkedTo(formNo, multNo, fatherFormNo, fatherMultNo)) {
							if (IsNumericFld(ControlNo, multNo)) {
								if (GetXField(CheckControlNo, multNo) == "X") {
									dSum += GetField(ControlNo, multNo);
								}
							} else {
								// A linked child whose ControlNo is not numeric shows an error and
								// returns 0, discarding any sum gathered so far.
								CoreSharedResources.Dialogs.QuickMessage.Show("En eller fler av parametrarna till sumSpecialFieldsOnAllMultiples är icke numerisk.", CoreSharedResources.Dialogs.QuickMessage.Image.Error);
								return 0;
							}
						}
					}
				}
			}
			return dSum;
		}

		/// <summary>
		/// Does the same walk over the father's linked child multiples, but the action code decides
		/// which rows are added, and CheckControlNo must be a text field.
		/// </summary>
		public double SumSpecialFieldsOnAllMultiples(long fatherFormNo, long formNo, long CheckControlNo, long ControlNo, string chkStr, long action) {
			double dSum = 0;
			long fatherMultNo;
			long fatherFirstMultNo = GetFirstMultNoInForm(fatherFormNo);
			for (fatherMultNo = fatherFirstMultNo; fatherMultNo != 0; fatherMultNo = GetNextMultNoInForm(fatherFormNo, fatherMultNo)) {
				CoreFormModel.Form thisForm = FormModel.GetForm(fatherFormNo, fatherMultNo);
				if (thisForm != null) {
					long multNo;
					for (multNo = GetFirstMultNoInForm(formNo); multNo != 0; multNo = GetNextMultNoInForm(formNo, multNo)) {
						if (FormModel.IsLinkedTo(formNo, multNo, fatherFormNo, fatherMultNo)) {
							if (!IsNumericFld(CheckControlNo, multNo)) {
								// The numeric comparisons parse both sides with StringToDouble.
								// For example, with action 2 and chkStr "100", a check text of
								// "150" adds ControlNo because 150 > 100. Action codes other than
								// the ones listed add nothing.
								switch (action) {
									case 0: //Man kontrollerar om ett värde i ett textfält är tomt
										if (GetXField(CheckControlNo, multNo).Length == 0) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
									case 800: //Man kontrollerar om ett värde i ett textfält inte är tomt
										if (GetXField(CheckControlNo, multNo).Length != 0) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
									case 1: //Man kontrollerar om ett värde i ett textfält är lika med ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo) == chkStr) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
									case 2: //Man kontrollerar om ett värde i ett textfält är större än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length != 0) {
											if (CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) > CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
												dSum += GetField(ControlNo, multNo);
											}
										}
										break;
									case 4: //Man kontrollerar om ett värde i ett textfält är mindre än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length != 0) {
											if (CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) < CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
												dSum += GetField(ControlNo, multNo);
											}
										}
										break;
									case 40: //Man kontrollerar om ett värde i ett textfält är lika med eller större än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length != 0) {
											if (CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) >= CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
												dSum += GetField(ControlNo, multNo);
											}
										}
										break;
									case 80: //Man kontrollerar om ett värde i ett textfält är lika med eller mindre än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length != 0) {
											if (CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) <= CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
												dSum += GetField(ControlNo, multNo);
											}
										}
										break;
									case 8: //Man kontrollerar om ett värde i ett textfält är tomt eller lika med ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length == 0 || GetXField(CheckControlNo, multNo) == chkStr) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
									case 10: //Man kontrollerar om ett värde i ett textfält är tomt eller större än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length == 0 || CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) > CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
									case 20: //Man kontrollerar om ett värde i ett textfält är tomt eller mindre än ett angivet värde som anges med chkStr
										if (GetXField(CheckControlNo, multNo).Length == 0 || CoreCommonTypes.FormatString.StringToDouble(GetXField(CheckControlNo, multNo)) < CoreCommonTypes.FormatString.StringToDouble(chkStr)) {
											dSum += GetField(ControlNo, multNo);
										}
										break;
								}
							} else {
								// A numeric CheckControlNo on any linked child ends the whole sum
								// with 0, even if earlier children had already been added.
								CoreSharedResources.Dialogs.QuickMessage.Show("En eller fler av parametrarna till sumSpecialFieldsOnAllMultiples är numerisk.", CoreSharedResources.Dialogs.QuickMessage.Image.Error);
								return 0;
							}
						}
					}
				}
			}
			return dSum;
		}
	}
}
