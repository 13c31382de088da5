/*
 * Copies the taxpayer's identity data into the header fields of one tax form. SetHeader reads the
 * form's number and picks a case. That case copies the personal number, name and address parts
 * from the shared WinSkattMain.Instance.BasInfo into the shared AnyForm. For some forms it also
 * copies the year and municipal values from AppData. Each value goes to the control that
 * MakeControlNo returns for the form number times 1000 and a field index chosen per form, so one
 * index points at different controls on different forms. BasInfo and AppData are read at call
 * time, so they must be filled before the call.
 */
using System.Windows;

using WinSkattMainClass;

using CoreMainForm;
using CoreConversionManager;
using CoreFormModel;
using CoreInfo;
using CoreTableModel;
using WinSkattInfo;
using WinSkattConversionManager;
using CoreSharedResources;
using CoreEventManager;
using System.Resources;


namespace CommonWinSkattFunctions
{
	public partial class WinSkattForm : MainForm
	{
        /// <summary>
        /// Takes only the form. Every value it writes is read from the WinSkattMain singleton, and
        /// it returns nothing, so its whole effect is the SetField calls on AnyForm. Calling it
        /// again writes the same controls with whatever BasInfo and AppData hold at that moment.
        /// </summary>
        public static void SetHeader(Form form)
        {         
			// Field indices differ from form to form. For example, PersonNo goes to index 5 on
			// form 430, index 4 on forms 420 to 426 and index 2 on form 110. Case labels share one
			// body when those forms use the same indices, so moving a form number between groups
			// changes which of its controls are filled.
			switch (form.FormNo)
            {
				// Forms 430 and 440 get the personal number (5), the name (6), a street line (20)
				// and a postal line (21).
				case 430:
				case 440:
						// For form 430 the first argument to MakeControlNo is 430 * 1000 = 430000
						// and the second is 5. form.MultNo is passed to SetField unchanged, as in
						// every call below.
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 6), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						// Reads COadress.Length, so COadress must not be null here. When it holds
						// text, the street line becomes COadress, a comma and a space, then
						// StreetAdress, so "A" and "B" give "A, B". When it is empty, StreetAdress
						// is written alone.
						if (WinSkattMain.Instance.BasInfo.COadress.Length != 0)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 20), (object)(WinSkattMain.Instance.BasInfo.COadress + ", " + WinSkattMain.Instance.BasInfo.StreetAdress), form.MultNo);
						else
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 20), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						// Zip code and city are joined with one space, so "12345" and "Town" give
						// "12345 Town". If both are empty strings the field receives a single
						// space.
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 21), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// Form 400 packs the whole address into field 3, after the name at 2 and before
				// the personal number at 5.
				case 400:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						// With a street, field 3 becomes "Street, 12345 Town". With an empty
						// StreetAdress only "12345 Town" is written, so the text never starts with
						// a stray comma. StreetAdress must not be null, because Length is read.
						if (WinSkattMain.Instance.BasInfo.StreetAdress.Length != 0)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)(WinSkattMain.Instance.BasInfo.StreetAdress + ", " + WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						else
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Forms 140 and 217 split the address over separate fields. Country goes to 14 and
				// the c/o address to 200. Unlike forms 430 and 440, COadress is written as it
				// stands, even when empty, and is not merged with the street.
				case 140:
				case 217:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 12), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 14), (object)(WinSkattMain.Instance.BasInfo.Country), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 200), (object)WinSkattMain.Instance.BasInfo.COadress, form.MultNo);
						break;
				// Forms 190 and 214 carry the same six values as 140 and 217 but at indices 12, 7,
				// 13, 14, 180 and 200. The calls are not in index order.
				case 190:
				case 214:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 12), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 7), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 13), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 14), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 180), (object)(WinSkattMain.Instance.BasInfo.Country), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 200), (object)WinSkattMain.Instance.BasInfo.COadress, form.MultNo);
						break;
				// Forms 135 and 182 carry the same six values at 5, 9, 10, 11, 120 and 200, with
				// Country at 120.
				case 135:
				case 182:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 9), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 120), (object)(WinSkattMain.Instance.BasInfo.Country), form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 200), (object)WinSkattMain.Instance.BasInfo.COadress, form.MultNo);
						break;
				// Form 660 needs no address. Besides the name (2) and personal number (1), it
				// writes the year from AppData.RakenAr (5) and the municipality Kommun (3).
				case 660:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
						// The cast requires AppData to be a WinSkattAppData at run time. Otherwise
						// it throws InvalidCastException, and fields 3 and 4 of this form stay
						// unwritten while 1, 2 and 5 are already set.
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)((WinSkattAppData)WinSkattMain.Instance.AppData).Kommun, form.MultNo);
						// Field 4 gets a single value built by applying + to KommunSkatt,
						// ForsamlingsSkatt and BegravningsSkatt, in that order.
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)(((WinSkattAppData)WinSkattMain.Instance.AppData).KommunSkatt + ((WinSkattAppData)WinSkattMain.Instance.AppData).ForsamlingsSkatt + ((WinSkattAppData)WinSkattMain.Instance.AppData).BegravningsSkatt), form.MultNo);
						break;
				// Form 102 writes the municipality first, at 5, then identity and address at 6 to
				// 9, Country at 60 and the c/o address at 200. It also casts AppData to
				// WinSkattAppData, with the same run-time requirement as form 660.
				case 102:
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)((WinSkattAppData)WinSkattMain.Instance.AppData).Kommun, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 6), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 7), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 8), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 9), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 60), (object)WinSkattMain.Instance.BasInfo.Country, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 200), (object)WinSkattMain.Instance.BasInfo.COadress, form.MultNo);
					// Unlike form 660, form 102 keeps the parts apart: KommunSkatt alone goes to
					// 950, and ForsamlingsSkatt + BegravningsSkatt goes to 951.
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 950), (object)((WinSkattAppData)WinSkattMain.Instance.AppData).KommunSkatt, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 951), (object)(((WinSkattAppData)WinSkattMain.Instance.AppData).ForsamlingsSkatt + ((WinSkattAppData)WinSkattMain.Instance.AppData).BegravningsSkatt), form.MultNo);
				     break;
				case 420:
				case 421:
				case 422:
				case 423:
				case 424:
				case 426:
				        WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// Form 846 writes the same four values but puts the personal number first, at 1,
				// and the postal line last, at 4.
				case 846:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// Form 292 gets only the address, at 2 and 3. Its name and personal number are not
				// written here.
				case 292:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// From here on most forms get just the name and personal number, each group at its
				// own pair of indices. These five use 20 for the name and 21 for the personal
				// number.
				case 187:
				case 188:
				case 198:
				case 199:
				case 354:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 20), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 21), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Form 730 adds the year RakenAr at 2, between the name at 1 and the personal
				// number at 3.
				case 730:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
					break;
				// Form 595 uses the same name and personal number indices as 730 but puts the year
				// at 7.
				case 595:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 7), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
					break;
				// All five forms here get the name at 1 and the personal number at 3.
				case 500:
				case 505:
				case 526:
				case 527:
				case 555:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);						
						// Only form 555 in this group also gets the year, at 6. Forms 500, 505,
						// 526 and 527 leave that control alone.
						if (form.FormNo == 555)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 6), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);					
					break;
				// These seven forms share name 1, personal number 2 and year 3.
				case 545:
				case 546:
				case 547:
				case 548:
				case 710:
				case 820:
				case 970:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
					break;
				// Same indices as the 500 group (name 1, personal number 3), but no form here gets
				// the year.
				case 330:
				case 510:
				case 515:
				case 525:
				case 616:
				case 618:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 530 puts the name at 10 but the personal number and year at 2 and 3.
				case 530:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
					break;
				// Form 650 uses a block of consecutive indices: name 40, personal number 41, year
				// 42.
				case 650:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 40), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 41), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 42), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);
					break;
				// The largest group holds 30 forms, each writing the name at 1 and the personal
				// number at 2.
				case 110:
                case 115:
                case 120:
				case 180:
				case 195:
				case 196:
				case 197:
				case 200:
				case 206:
				case 210:
				case 220:
				case 225:
				case 227:
				case 235:
				case 240:
				case 241:
				case 242:
				case 250:
				case 265:
				case 266:
				case 270:
				case 272:
				case 535:
				case 540:
				case 560:
				case 565:
				case 570:
				case 575:
				case 620:
				case 647:
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
					WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;				
				// Forms 850, 855, 860 and 865 write the same two indices as the group above,
				// through a separate body with the same calls.
				case 850:
				case 855:
				case 860:
				case 865:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);						
					break;
				// Forms 143, 144, 146 and 147 put the personal number at 10 and the name at 11.
				// Form 145 is handled further down, with the personal number at 2 only.
				case 143:
				case 144:
				case 146:
				case 147:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
					break;
				// These three forms use the same two indices as 143 to 147 but swapped: name at
				// 10, personal number at 11.
				case 186:
				case 222:
				case 245:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 205: name 3, personal number 4.
				case 205:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 700: name 90, personal number 91.
				case 700:						
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 90), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 91), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 207: name 2, personal number 3.
				case 207:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Form 181: name 4, personal number 5.
				case 181:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 228: name 501, personal number 502.
				case 228:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 501), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 502), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Forms 189 and 223: name 15, personal number 16.
				case 189:
				case 223:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 15), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 16), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 126: name at 10, personal number at 200.
				case 126:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 200), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Forms 613 and 830 share name 3 and personal number 2. The value at 4 depends on
				// the form number.
				case 613:
				case 830:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);						
						// Form 830 writes AppData.RakenAr at 4. Form 613 writes the fixed string
						// literal instead, so its field 4 does not follow AppData.
						if (form.FormNo == 613)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)"2013-1231", form.MultNo);
                        else
						    WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 4), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);						
					break;
				// Form 185: name 1, personal number 100.
				case 185:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 100), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Form 542: name 100, personal number 101.
				case 542:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 100), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 101), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// Forms 589 and 604 share name 1 and personal number 7.
				case 589:
                case 604:
				        WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 7), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						// Only form 604 also gets the year, at 5. Form 589 leaves that control
						// alone.
						if (form.FormNo == 604)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 5), (object)WinSkattMain.Instance.AppData.RakenAr, form.MultNo);						
					break;
				// Forms 585 and 590: name 1, personal number 3.
				case 585:
				case 590:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 3), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
					break;
				// From here on, most forms get only the personal number, with the index set per
				// group: 1 here.
				case 136:
				case 137:
				case 183:
				case 216:
				case 630:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 1), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Forms 145 and 221 get the personal number at 2.
				case 145:
				case 221:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 2), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Forms 202 and 212 get the personal number at 10.
				case 202:
				case 212:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Forms 191 and 194 get the personal number at 11.
				case 191:
				case 194:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// These eight forms all get the personal number at 20.
				case 141:
				case 203:
				case 204:
				case 209:
				case 213:
				case 215:
				case 218:
				case 219:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 20), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
				// Form 338 follows form 400's combined-address rule, with the name at 20, the
				// address line at 21 and the personal number at 22.
				case 338:
				        WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 22), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 20), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						// As for form 400, an empty StreetAdress gives just "Zip City", and
						// StreetAdress must not be null.
						if (WinSkattMain.Instance.BasInfo.StreetAdress.Length != 0)
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 21), (object)(WinSkattMain.Instance.BasInfo.StreetAdress + ", " + WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						else
							WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 21), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// Form 339 keeps the street (12) and postal line (13) in separate fields, after
				// the name (10) and personal number (11).
				case 339:
				        WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 10), (object)WinSkattMain.Instance.BasInfo.Name, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 12), (object)WinSkattMain.Instance.BasInfo.StreetAdress, form.MultNo);
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 13), (object)(WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City), form.MultNo);
						break;
				// Form 170 gets only the personal number, at 11, the same index as forms 191 and
				// 194 but through its own body.
				case 170:
						WinSkattMain.Instance.AnyForm.SetField(MakeControlNo(form.FormNo * 1000, 11), (object)WinSkattMain.Instance.BasInfo.PersonNo, form.MultNo);
						break;
               // Any number not listed above, such as 425, ends up here. SetHeader then writes
               // nothing and reports nothing.
               default:
					break;
			}
        }
	}
}
