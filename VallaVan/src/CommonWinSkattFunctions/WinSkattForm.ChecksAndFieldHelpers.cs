using System;
using System.Globalization;
using CoreMainForm;
using CoreCommonTypes;
using CoreFormModel;
using CoreSharedResources;
using CoreWarningManager;
using CoreInfo;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using WinSkattDialogs;
using System.Windows;
using WinSkattInfo;


namespace CommonWinSkattFunctions
{
	public partial class WinSkattForm : MainForm
	{
        /// <summary>
        /// Check if person is born after 2000. Persons 100 years old or more return false.
        /// </summary>
        /// <param name="pnr"></param>
        /// <returns></returns>
        public bool BornAfter2000(string pnr)
        {   
            // This expects the 11-character form YYMMDD-NNNN or YYMMDD+NNNN. Any other length is
            // treated as not born after 2000.
            if (pnr.Length != 11)
                return false;

            //100 or more years old
            if (!OverHundredYearsOld(pnr))
            {
                string sFirstTwo = pnr.Substring(0, 2);
                // A two-digit year above the current two-digit year must belong to the 1900s. For
                // example, if GetTwoDigitYearString is "10", then "45" means 1945 and gives false,
                // while "05" means 2005 and gives true.
                if ((FormatString.StringToLong(sFirstTwo) >= FormatString.StringToLong(GetTwoDigitYearString) + 1) && (FormatString.StringToLong(sFirstTwo) <= 99))
                    return false;
                // else born sometimes in the 21st
                else return true;
            }
            return false;
        }


        /// <summary>
        /// The + indicates that person is from 18xx
        /// </summary>
        /// <param name="pnr"></param>
        /// <returns></returns>
        public static bool OverHundredYearsOld(string pnr)
        {   
            if (pnr.Length != 11)
                return false;

            // A "+" in place of the hyphen at index 6 marks a person aged 100 or more.
            if (pnr.Substring(6, 1) == "+")
                return true;
            
            return false;
        }


        public bool IsPensionarGamlaSystemet(string pNo = "")
        {
            // An empty argument falls back to the person number in BasInfo.
            if (pNo.Length == 0)
            {
                // Gamla systemet = v383,Folkpension
                pNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;
            }

            //100 or more years old
            if (OverHundredYearsOld(pNo))
                return true;

            string birthYear = "";
            if (pNo.Length > 2)
            {
                // The century comes from BornAfter2000. A "+" number has already returned true
                // above, so it never gets here.
                if (BornAfter2000(pNo))
                    birthYear = "20" + pNo.Substring(0, 2);
                else
                    birthYear = "19" + pNo.Substring(0, 2);

                // Anyone born in 1937 or earlier counts. For example, "370101-1234" gives "1937"
                // and returns true.
                return (FormatString.StringToDouble(birthYear) <= FormatString.StringToDouble("1937"));
            }
            else
                return false;
        }


		/// <summary>
		/// Öppnar dialogen Grundvalue för inkomstalversion K10 (Startdatum, version, K4 eller inte.)
		/// </summary>
		public void GrunddataK10()
		{
			// The dialog blocks until it closes. The steps below run only when it was not
			// cancelled.
			WinSkattDialogs.GrunddataK10.Open();

			if (!WinSkattDialogs.GrunddataK10.Cancel)
			{
				//uppdatera formuläret med belopp
				WinSkattFormWorksheet templateForm = (WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(this.PageNo, this.MultNo);
				// Sums are recomputed before UpdateCtrls so that the controls show the new totals.
				templateForm.SumAll();
				UpdateCtrls();
				// Warnings are rebuilt after the values change, then re-evaluated for this form,
				// instance and page.
				WarningManager.Instance.ReInitialize();
				WarningManager.Instance.UpdateCurrentForm(this.FormNo, this.MultNo, this.PageNo);
			}
		}
		

		/// <summary>Check befint person nr, fyller upp om rätt, visar varning om fel
		/// Endast om pnr != 0
		/// </summary>
		public void CheckPersonNumber(long controlNo, long multNo = 0)
		{
			// A multNo of 0 means the current form instance, which GetMultNo supplies. EmptyField,
			// EmptyOneField and GetOneOfTwoValues follow the same rule.
			if (multNo == 0)
            {
                multNo = GetMultNo();
            }

			// An empty field is left alone and shows no warning.
			if (GetXField(controlNo, multNo, null).Length == 0)
            {
				return;
            }
			
			//Validate personnumber
            if (!ValidatePersonNumber(GetXField(controlNo, multNo, null)))
				CoreSharedResources.Dialogs.QuickMessage.Show("Felaktigt person/organisationsnummer.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
			else if (!GetXField(controlNo, multNo,null).Contains("-"))
				SetField(controlNo, GetXField(controlNo, multNo, null).Insert(6, "-"), multNo);
		}//CheckPersonNumber

		
		public void CheckMYearShort(long controlNo, long multNo = 0)
		{
			if (multNo == 0)
            {
                multNo = GetMultNo();
            }
			
			// ValidateMonthDatesShort sets this through ref. It is only looked at when the format
			// itself is valid.
			bool okdate = true;	// Returns false if end month occurs before start month.
			if (!Date.ValidateMonthDatesShort(GetXField(controlNo, multNo, null), ref okdate)) //ÅÅMM-ÅÅMM
			{
				CoreSharedResources.Dialogs.QuickMessage.Show("Felaktigt datum (ÅÅMM-ÅÅMM).", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
                // An invalid entry is cleared after the warning, so a bad value never stays in the
                // field.
                SetField(controlNo, "", multNo);
			}
			else if (!okdate)
			{ 
				CoreSharedResources.Dialogs.QuickMessage.Show("Slutmånad är före startmånad.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
                SetField(controlNo, "", multNo);
			}
		}//CheckMYearShort


		/// <summary>check landkoden i EES, giltigt annars sätts fältet till tom
		/// </summary>
		/// <param name="controlNo"></param>
		public string CheckCountryCodeEES(long controlNo)
		{
			string tmp = "";
			string country = "";
			string country2 = "";

			// An empty field returns an empty string and shows no warning.
			if (IsAnythingInField(controlNo, 0))
			{
				tmp = GetXField(controlNo,null);
				
				//Gör om till stora bokstäver
				tmp = tmp.ToUpper(System.Globalization.CultureInfo.CurrentCulture);

				if (tmp.Length == 2)
				{
					// The upper-cased code is written back before it is checked. A rejected code
					// is cleared again below.
					SetField(controlNo, tmp);
					country = tmp.Substring(0, 1);
					country2 = tmp.Substring(1, 1);

					//Contrycode,Country att EES
					switch (country)
					{
						// Only the listed letter pairs are accepted. Any other pair breaks out of
						// the switch and reaches the rejection below.
						case "A":
							if (!(country2 == "T"))
							{
								break;
							}
							return tmp;
						case "B":
							if (!(country2 == "E") && !(country2 == "G"))
							{
								break;
							}
							return tmp;
						case "C":
							if (!(country2 == "Y") && !(country2 == "Z"))
							{
								break;
							}
							return tmp;
						case "D":
							if (!(country2 == "E") && !(country2 == "K"))
							{
								break;
							}
							return tmp;
						case "E":
							if (!(country2 == "E") && !(country2 == "S"))
							{
								break;
							}
							return tmp;
						case "F":
							if (!(country2 == "I") && !(country2 == "R"))
							{
								break;
							}
							return tmp;
						case "G":
							if (!(country2 == "B") && !(country2 == "I") && !(country2 == "R"))
							{
								break;
							}
							return tmp;
						case "H":
							if (!(country2 == "U") && !(country2 == "R"))
							{
								break;
							}
							return tmp;
						case "I":
							if (!(country2 == "E") && !(country2 == "S") && !(country2 == "T"))
							{
								break;
							}
							return tmp;
						case "L":
							if (!(country2 == "I") && !(country2 == "T") && !(country2 == "U") && !(country2 == "V"))
							{
								break;
							}
							return tmp;
						case "M":
							if (!(country2 == "T"))
							{
								break;
							}
							return tmp;
						case "N":
							if (!(country2 == "L") && !(country2 == "O"))
							{
								break;
							}
							return tmp;
						case "P":
							if (!(country2 == "L") && !(country2 == "T"))
							{
								break;
							}
							return tmp;
						case "R":
							if (!(country2 == "O"))
							{
								break;
							}
							return tmp;
						case "S":
							if (country2 == "E" || country2 == "I" || country2 == "K")
								return tmp;
							break;
						default:
							break;
					}

					CoreSharedResources.Dialogs.QuickMessage.Show("Ni har ej angivit giltig EES landkod! Lista på landkoder finner ni i Informationsbanken.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					// A rejected code shows a warning, clears the field and returns an empty
					// string. A code that is not exactly two letters gets the same treatment
					// below.
					SetZeroField(new long[] {controlNo});
					return tmp = "";
				}   // if length = 2   = Country
				else
				{     
					CoreSharedResources.Dialogs.QuickMessage.Show("Ni har ej angivit giltig EES landkod! Lista på landkoder finner ni i Informationsbanken.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					SetZeroField(new long[] {controlNo});
					return tmp = "";
				}
			}
			else
			{
				return tmp;
			}
		}// CheckCountryCodeEES()

        		
		/// <summary>check landkoden
		/// giltigt annars sätts fältet till tom
		/// </summary>
		/// <param name="controlNo"></param>
		public string CheckCountryCode(long controlNo)
		{
			string tmp = "";
			string country = "";
			string country2 = "";

			// This follows the same flow as CheckCountryCodeEES: empty input returns "", and an
			// accepted code is upper-cased and written back. The list of accepted pairs is wider.
			if (IsAnythingInField(controlNo, 0))
			{
				tmp = GetXField(controlNo, null);

				//Gör om till stora bokstäver
				tmp = tmp.ToUpper(System.Globalization.CultureInfo.CurrentCulture);

				if (tmp.Length == 2)
				{
					SetField(controlNo, tmp);
					country = tmp.Substring(0, 1);
					country2 = tmp.Substring(1, 1);

					//Contrycode,Country att Test
					switch (country)
					{
						// Each first letter opens a nested switch over the second letter. A pair
						// that is not listed breaks out to the rejection after the outer switch.
						case "A":
							switch (country2)
							{
								//Andorra, United Arab Emirates, Afghanistan, Antigua and Barbuda, Anguilla, Albania, Armenia, 
								//Angola, Antarctica, Argentina, American Samoa, Austria, Australia, Aruba, Aland Islands, Azerbaijan
								case "D":
								case "E":
								case "F":
								case "G":
								case "I":
								case "L":
								case "M":
								case "N":
								case "O":
								case "Q":
								case "R":
								case "S":
								case "T":
								case "U":
								case "W":
								case "X":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "B":
							switch (country2)
							{
								// Bonaire, Saint Eustatius and Saba, Barbados, Bangladesh, Belgium, Burkina Faso, Bulgaria,
								// Bahrain, Burundi, Benin, Saint BarthÇlemy, Bermuda, Brunei Darussalam, Bolivia, Brazil, 
								// Bahamas, Bhutan, Bouvet Island, Botswana, Belarus, Belize
								case "A":
								case "B":
								case "D":
								case "E":
								case "F":
								case "G":
								case "H":
								case "I":
								case "J":
								case "M":
								case "N":
								case "O":
								case "R":
								case "S":
								case "T":
								case "V":
								case "W":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "C":
							switch (country2)
							{
								// Canada, Cocos (Keeling) Islands, Congo - Kinshasa, Central African Republic, Congo - Brazzaville, Switzerland, CÙte d'Ivoire, Cook Islands, Chile, Cameroon, China, Colombia, Costa Rica, Cuba, Cape Verde, CuraÁao, Christmas Island, Cyprus, ÅeskÈ republika 
								case "A":
								case "C":
								case "D":
								case "F":
								case "G":
								case "H":
								case "I":
								case "K":
								case "L":
								case "M":
								case "N":
								case "O":
								case "R":
								case "U":
								case "V":
								case "X":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "D":
							switch (country2)
							{
								// Germany, Djibouti, Denmark, Dominica, Dominican Republic
								case "E":
								case "J":
								case "K":
								case "M":
								case "O":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "E":
							switch (country2)
							{
								// Estonia, Ecuador, Egypt, Western Sahara, Eritrea, Spain, Ethiopia
								case "C":
								case "E":
								case "G":
								case "H":
								case "R":
								case "S":
								case "T":
									return tmp;
								default:
									break;
							}
							break;
						case "F":
							switch (country2)
							{
								//Finland, Fiji, Falkland Islands, Micronesia, Faroe Islands, France
								case "I":
								case "J":
								case "K":
								case "M":
								case "O":
								case "R":
									return tmp;
								default:
									break;
							}
							break;
						case "G":
							switch (country2)
							{
								// Gabon, United Kingdom, Grenada, Georgia, French Guiana, Guernsey, Ghana, Gibraltar, 
								// Greenland, Gambia, Guinea, Guadeloupe, Equatorial Guinea, Greece, South Georgia And The South Sandwich Islands, 
								//Guatemala, Guam, Guinea-Bissau, Guyana 
								case "A":
								case "B":
								case "D":
								case "E":
								case "F":
								case "G":
								case "H":
								case "I":
								case "L":
								case "M":
								case "N":
								case "P":
								case "Q":
								case "R":
								case "S":
								case "T":
								case "U":
								case "W":
								case "Y":
									return tmp;
								default:
									break;
							}
							break;
						case "H":
							switch (country2)
							{
								// Hong Kong, Heard Island And McDonald Islands, Honduras, Croatia, Haiti, Hungary 
								case "K":
								case "M":
								case "N":
								case "R":
								case "T":
								case "U":
									return tmp;
								default:
									break;
							}
							break;
						case "I":
							switch (country2)
							{
								//Indonesia, Ireland, Israel, Isle Of Man, India, British Indian Ocean Territory, Iraq, Iran, Iceland, 
								//Itely
								case "D":
								case "E":
								case "L":
								case "M":
								case "N":
								case "O":
								case "Q":
								case "R":
								case "S":
								case "T":
									return tmp;
								default:
									break;
							}
							break;
						case "J":
							switch (country2)
							{
								// Jamaica, Jersey, Jordan, Japan 
								case "E":
								case "M":
								case "O":
								case "P":
									return tmp;
								default:
									break;
							}
							break;
						case "K":
							switch (country2)
							{
								//Cambodia, Comoros, North Korea, South Korea, Kuwait, Cayman Islands, Kazakhstan, Kenya, Kyrgyzstan 
								case "E":
								case "G":
								case "H":
								case "I":
								case "M":
								case "N":
								case "P":
								case "R":
								case "W":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "L":
							switch (country2)
							{
								// Laos, Lao People's Democratic Republic, Liban, Saint Lucia, Liechtenstein, Sri Lanka, Lesotho, Lithuania, 
								//Luxembourg, Latvia, Libya
								case "A":
								case "B":
								case "C":
								case "I":
								case "K":
								case "R":
								case "S":
								case "T":
								case "U":
								case "V":
								case "Y":
									return tmp;
								default:
									break;
							}
							break;
						case "M":
							switch (country2)
							{
								//Montenegro, Mozambique, Mauritania, Marshall Islands, Macedonia, Mali, Myanmar, Mongolia, Macau, Northern Mariana Islands, 
								//Martinique, Mauritius, Malawi, Malaysia, Montserrat, Malta, Mexico, Monaco, Maldives  
								case "A":
								case "C":
								case "D":
								case "E":
								case "G":
								case "H":
								case "K":
								case "L":
								case "M":
								case "N":
								case "O":
								case "P":
								case "Q":
								case "R":
								case "S":
								case "T":
								case "U":
								case "V":
								case "W":
								case "X":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "N":
							switch (country2)
							{
								// Nepal, Nauru, Nigeria, Nicaragua, Netherlands, Norway, Niue, New Zealand 
								case "A":
								case "C":
								case "E":
								case "F":
								case "G":
								case "I":
								case "L":
								case "O":
								case "P":
								case "R":
								case "U":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "O":
							if (country2 == "M")
								return tmp;
							break;
						case "P":
							switch (country2)
							{
								//Panama, Peru, Papua New Guinea, Palau, Poland, North Korea, Portugal, Paraguay, Palestinian
								case "A":
								case "E":
								case "F":
								case "G":
								case "H":
								case "K":
								case "L":
								case "M":
								case "N":
								case "R":
								case "S":
								case "T":
								case "W":
								case "Y":
									return tmp;
								default:
									break;
							}
							break;
						case "Q":
							if (country2 == "A")
								return tmp;
							break;
						case "R":
							switch (country2)
							{
								//Reunion, Romania, Russia, Rwanda  
								case "E":
								case "O":
								case "S":
								case "U":
								case "W":
									return tmp;
								default:
									break;
							}
							break;
						case "S":
							switch (country2)
							{
								// Saint Vincent And The Grenadines, Saint Barth, Saint Martin (French part), Déô tomé and Pricipe, Saudi Arabia, Saint-Pierre And Miquelon, Serbia, Saint Kitts And Nevis, Solomon Islands, Seychelles, Sudan, Sweden, Singapore, Saint Helena, Ascension And Tristan Da Cunha, Slovenia, Svalbard And Jan Mayen, Slovakia, Sierra Leone, San Marino, Saint Martin (Dutch), Saint Martin, Senegal, Somalia, Suriname, South Sudan   
								case "A":
								case "B":
								case "C":
								case "D":
								case "E":
								case "G":
								case "H":
								case "I":
								case "J":
								case "K":
								case "L":
								case "M":
								case "N":
								case "O":
								case "R":
								case "T":
								case "V":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "T":
							switch (country2)
							{
								//Taiwan, Tajikistan, Tanzania, Thailand, Tonga, Togo, Tunisia, Trinidad And Tobago, Tokelau, Tuvalu, 
								//Turkmenistan, Timor-Leste, Turkey
								case "C":
								case "D":
								case "F":
								case "G":
								case "H":
								case "J":
								case "K":
								case "M":
								case "N":
								case "O":
								case "P":
								case "R":
								case "T":
								case "V":
								case "W":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "U":
							switch (country2)
							{
								//Ukraine, Uganda, US Minor Outlying Islands, United States, Uruguay, Uzbekistan
								case "A":
								case "G":
								case "M":
								case "S":
								case "Y":
								case "Z":
									return tmp;
								default:
									break;
							}
							break;
						case "V":
							switch (country2)
							{
								//Vatican, Saint Vincent, Venezuela, British Virgin Islands, US Virgin Islands, Vietnam, Vanuatu
								case "A":
								case "C":
								case "E":
								case "G":
								case "I":
								case "N":
								case "U":
									return tmp;
								default:
									break;
							}
							break;
						case "W":
							switch (country2)
							{
								// Wallis And Futuna, Samoa 
								case "F":
								case "S":
									return tmp;
								default:
									break;
							}
							break;
						case "Z":
						
							switch (country2)
							{ 
								// South Africa, Zambia, Zimbabwe 
								case "A":
								case "M":
								case "W":
									return tmp;
								default:
									break;
							}
							break;
						case "Y":
							switch (country2)
							{
								//Yemen, Mayotte, Yugoslavia
								case "E":
								case "T":
								case "U":
									return tmp;
								default:
									break;
							}
							break;
						default:
							break;
					}

					CoreSharedResources.Dialogs.QuickMessage.Show("Ni har ej angivit giltig landkod! Lista på landkoder finner ni i Informationsbanken.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					SetZeroField(new long[] {controlNo});
					return tmp = "";
				}   // if length = 2   = Country
				else
				{     
					CoreSharedResources.Dialogs.QuickMessage.Show("Ni har ej angivit giltig landkod! Lista på landkoder finner ni i Informationsbanken.", CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					SetZeroField(new long[] {controlNo});
					return tmp = "";
				}
			}
			else
			{
				return tmp;
			}       
		}// CheckCountryCode()


        /// <summary>
        /// The result is the first field minus the second, both read from the current form
        /// instance.
        /// </summary>
        public double Diff(long controlNo1, long controlNo2)
		{
			return (GetField(controlNo1, null) - GetField(controlNo2, null));
		}

        public double Diff(long controlNo1, long multNo1, long controlNo2, long multNo2)
        {
            return (GetField(controlNo1, multNo1, null) - GetField(controlNo2, multNo2, null));
        }

		public double DivideraMedAntal(long controlNo, long ettAntal)
		{
			// A zero divisor returns 0 rather than infinity or NaN.
			if (GetField(ettAntal, null) == 0) return 0;
			return (GetField(controlNo, null) / GetField(ettAntal, null));
		}


		/// <summary>Returns true if given controlNo has no value/zeroValue 
		/// </summary>
		public bool EmptyField(long ControlNo, long multNo = 0)
		{
			if (multNo == 0)
            {
                multNo = GetMultNo();
            }

            // A numeric field counts as empty when its value is 0. A text field counts as empty
            // when its text has length 0.
            if ((IsNumericFld(ControlNo, multNo, null) && GetField(ControlNo, multNo, null) != 0) || (!IsNumericFld(ControlNo, multNo, null) && GetXField(ControlNo, multNo, null).Length != 0))
            {
				return false;
            }
            return true;
		}

		
		/// <summary>Empty wether field is alpha or numeric.
		/// </summary>
		/// <param name="controlNo">ControlNo</param>
		/// <param name="multNo">Formul®nr, default is current.</param>
		public void EmptyOneField(long controlNo, long multNo = 0)
		{
			if (multNo == 0)
            {
                multNo = GetMultNo();
            }

			// Numeric fields are reset to 0.0 and text fields to an empty string, so each keeps
			// its own type.
			if (IsNumericFld(controlNo, multNo, null))
            {
				SetField(controlNo, 0.0, multNo);
            }
            else
            {
				SetField(controlNo, "", multNo);
            }
		} // EmptyOneField


		/// <summary>Empty wether fields are alpha or numeric.
		/// </summary>
		/// <param name="multNo">Formul®nr</param>
		/// <param name="controlNoList">ControlNo en masse.</param>
		public void EmptyFields(long multNo, params long[] controlNoList)
		{
			// Unlike EmptyOneField, a multNo of 0 is passed through as given and not replaced by
			// the current instance.
			for (int i = 0; i <= (controlNoList.Length - 1); i++)
			{
				if (IsNumericFld(controlNoList[i], multNo, null))
				{
					SetField(controlNoList[i], 0.0, multNo);
				}
				else
				{
					SetField(controlNoList[i], "", multNo);
				}
			}
		} // EmptyFields

        public static string FormatInput(double value)
        {
            return FormatInput(value, false);
        }

        public static string FormatInput(double value, bool trunkt)
        {
            return FormatInput(value, trunkt, false);
        }
        /// <summary>
        /// Formats input from user. 
        /// -Truncates fraction if 'trunkt' is true.
        /// -Rounds fraction if 'round' is true.
        /// -else does not truncate. 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="trunkt"></param>
        /// <param name="round"></param>
        /// <returns></returns>
        public static string FormatInput(double value, bool trunkt, bool round)
		{
            // A zero value formats as an empty string, so zero amounts show as blank fields.
            if (value == 0 || value == 0.0)
                return "";

			// If both flags are set, truncation wins and rounding is never applied.
			if (trunkt)
			{
				string tmp = FormatString.DoubleToString(value);
				tmp = FormatString.ThousandSeparator(tmp);
				// Truncation happens on the formatted string, with zero decimals kept after the
				// thousand separators are added.
				return FormatString.SetNoOfDecimals(tmp, 0);
			}
			if (round)
			{
				string tmp = FormatString.DoubleToString(CoreCommonTypes.CTMath.Round(value));
				tmp = FormatString.ThousandSeparator(tmp);
				return (tmp);
			}
            
            // no truncation or rounding
            string tmp2 = FormatString.DoubleToString(value);
            tmp2 = FormatString.ThousandSeparator(tmp2);
            return (tmp2);
		}


		/// <summary>
		/// Detta ärende utnyttjas för inläsning av adress på blankett
		/// Skattekontorets adress i självdeklarationshäftet.
		/// </summary>
		public void GetAdress()
		{
			WinSkattDialogs.Skattekontor.Open();

			if (!WinSkattDialogs.Skattekontor.Cancel)
			{
				long refCno = 0;

				// refCno is the first of three consecutive controls on the active form that hold
				// the tax office name, street or box, and postal address.
				switch (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo)
				{
					case (long)FormInfoLeaf.Intäkter_i_utlandet_102:
						refCno = 102000001;
						break;

					case (long)FormInfoLeaf.Överskott_i_utländsk_verksamhet_135:
						refCno = 135000001;
						break;

					case (long)FormInfoLeaf.BK_Intäkter_i_utlandet_182:
						refCno = 182000001;
						break;

					case (long)FormInfoLeaf.BK_Inkomst_av_utländsk_rörelse_190:
						refCno = 190000001;
						break;

					case (long)FormInfoLeaf.BK_Överskott_i_utländsk_verksamhet_214:
						refCno = 214000001;
						break;

					case (long)FormInfoLeaf.Uppgifter_om_allmän_pensionsavgift_140:
						refCno = 140000001;
						break;

					case (long)FormInfoLeaf.O7_Uppgifter_om_resejuridik_217:
						refCno = 217000001;
						break;

					case (long)FormInfoLeaf.VP_Väsentliga_uppgifter_380:
						refCno = 380000002;
						break;

					case (long)FormInfoLeaf.FA_Uppgifter_om_betalningar_422:
						refCno = 422000006;
						break;

					default:
						break;
				}

				// The three fields are filled at refCno, refCno + 1 and refCno + 2, so the layout
				// has to keep them adjacent.
				SetField(refCno, WinSkattDialogs.Skattekontor.Namn);
				SetField(refCno + 1, WinSkattDialogs.Skattekontor.GataBox);
				SetField(refCno + 2, WinSkattDialogs.Skattekontor.Postadress);

				// The controls are refreshed only after all three fields are set, so the display
				// shows the complete address.
				UpdateCtrls();

			}

		}


		/// <summary>
		/// Fetch the value in LinkValue if format FatherFormNo:ControlNo, FSNO:ControlNo,
		/// ChildFormNumber, where any given FatherFormNo exist. Otherwise the value is
		/// fetched from ControlNo.
		/// </summary>
		/// <param name="FatherFormNo">The given father form number</param>
		/// <param name="ChildFormNo">Child FormNo cannot be omitted in template</param>
		/// <param name="ControlNo">ControlNo</param>
		/// <returns></returns>
		public double GetLinkValue(long FatherFormNo, long ChildFormNo, long ControlNo)
		{
			double retVal = 0;

			// The loop visits every instance of the child form and ends when GetNextMultNoInForm
			// returns 0.
			for (long childMultNo = GetFirstMultNoInForm(ChildFormNo); childMultNo != 0; childMultNo = GetNextMultNoInForm(ChildFormNo, childMultNo))
			{
				// Only child instances linked to the current instance of the father form are
				// summed. If there are none, the result is 0.
				if (FormModel.IsLinkedTo(ChildFormNo, childMultNo, FatherFormNo, GetMultNo()))
				{
					retVal += GetField(ControlNo, childMultNo, null);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets the form which has MainFormNo as true
		/// </summary>
		/// <param name="model">A FormModel</param>
		/// <returns>Returns the MainForm no. Returns 0 if no mainform is found</returns>
		public long GetMainForm(FormModel model = null)
		{
			// If no model is passed, the form's own FormModel is used.
			FormModel tmpModel = this.FormModel;

			if (model != null)
			{
				tmpModel = model;
			}

			for (int i = 0; i < tmpModel.Formlist.Count; i++)
			{
				Form tmpForm = tmpModel.Formlist[i] as Form;

				// The first form in Formlist that is a main form is returned, so the order of the
				// list decides when more than one qualifies.
				if (ApplicationInfo.FormInfo.IsMainForm(tmpForm.FormNo))
					return tmpForm.FormNo;
			}

			return 0;
		}

		public string GetMainFormString()
		{
			// The title is chosen from the declaration type in AppData.
			if (((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).TypeOfDeclaration == (int)DeclarationType.Ordinary)
			{
				return "Allmän självdeklaration";
			}
			if (((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).TypeOfDeclaration == (int)DeclarationType.AB)
			{
				return "Bolagsdeklaration";
			}
			if (((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).TypeOfDeclaration == (int)DeclarationType.Foundation)
			{
				return "Stiftelsedeklaration";
			}
			if (((WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).TypeOfDeclaration == (int)DeclarationType.Partnership)
			{
				return "Handelsbolagsdeklaration";
			}
			// Any other declaration type returns an empty string.
			return "";
		}

		/// <summary>
		/// Returns the value of fieldTwo if fieldTwo > 0, otherwise fieldOne
		/// </summary>
		/// <param name="fieldOne">First control</param>
		/// <param name="fieldTwo">Second control</param>
		/// <returns>If fieldTwo is > 0 it is returned, otherwise fieldOne</returns>
		public double GetOneOfTwoValues(long fieldOne, long fieldTwo)
		{
			return GetOneOfTwoValues(fieldOne, fieldTwo, 0);
		}

		public double GetOneOfTwoValues(long fieldOne, long fieldTwo, long multNo)
		{
			if (multNo == 0)
            {
                multNo = GetMultNo();
            }

			// fieldTwo is used when it is positive, or when it is marked to show zero. A zero or
			// negative fieldTwo without that mark falls back to fieldOne.
			if ((GetField(fieldTwo, multNo, null) > 0) || IsShowZero(fieldTwo, multNo))
            {
                return GetField(fieldTwo, multNo, null);
            }
            return GetField(fieldOne, multNo, null);
		}

        public double GetOneOfTwoValues(long fieldOne, long fieldTwo, long multNofieldOne, long multNoFieldTwo)
        {
            // Same rule as above, with each field read from its own form instance and no default
            // for multNo.
            if ((GetField(fieldTwo, multNoFieldTwo, null) > 0) || IsShowZero(fieldTwo, multNoFieldTwo))
            {
                return GetField(fieldTwo, multNoFieldTwo, null);
            }
            return GetField(fieldOne, multNofieldOne, null);
        }

		/// <summary>
		/// Returns a percentage (for social securities) depending on year.
		/// </summary>
		/// <param name="TaxYearCNo">Tax year control number</param>
		/// <param name="RYearCNo">R-year control number</param>
		public double GetLoneSkattPercent(long TaxYearCNo, long RYearCNo)
		{
			double procent = 0;
			string exCode = GetXField(RYearCNo,null);

			// An "X" in the tax-year field selects the current rate before the R-year field is
			// looked at. The year comes from the first four characters of the R-year field, and
			// anything before 1998 gets the lower rate.
			if (GetXField(TaxYearCNo,null) == "X")
			{
				//Future years
				procent = 0.2426;
			}
			else if (exCode.Length != 0 && FormatString.StringToLong(exCode.Substring(0, 4)) < 1998)
			{
				//-97
				procent = 0.2242;
			}
			else
			{
				//98-
				procent = 0.2426;
			}

			return procent;
		}

		/// <summary>
		/// Get first payment date, e.g. for negativ skatt.
		/// </summary>
		/// <param name="year"></param>
		/// <param name="month"></param>
		/// <param name="day"></param>
		/// <returns></returns>
		public static string GetFirstPayDate(long year, long month, long day)
		{
			// The month moves three months ahead, and October to December roll into January to
			// March of the next year. For example, month 11 and day 5 become month 2 of the
			// following year, day 12. A month outside 1 to 12 matches no case and passes through
			// unchanged.
			string retStr = null;

			switch (month)
			{
                case 10:
					year += 1;
					month = 1;
					break;

				case 11:
					year += 1;
					month = 2;
					break;

				case 12:
					year += 1;
					month = 3;
					break;

				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					month += 3;
					break;

				default:
					break;
			}

			// Before the 12th, the payment falls on the 12th, or on the 17th in January and
			// August. Otherwise it falls on the 26th, or on the 27th in December. The test uses
			// the shifted month, not the input month.
			if (day < 12)
			{
				if (month == 1 || month == 8)
				{
					day = 17;
				}
				else
				{
					day = 12;
				}
			}
			else
			{
				if (month == 12)
				{
					day = 27;
				}
				else
				{
					day = 26;
				}
			}

			// Months below 10 get a leading zero so the result reads YYYY-MM-DD. The day needs no
			// padding because it is always 12, 17, 26 or 27.
			if (month < 10)
			{
				retStr = FormatString.LongToString(year) + "-" +
				         "0" + FormatString.LongToString(month) + "-" +
				         FormatString.LongToString(day);
			}
			else
			{
				retStr = FormatString.LongToString(year) + "-" +
				         FormatString.LongToString(month) + "-" +
				         FormatString.LongToString(day);
			}

			return retStr;
		}
	}
}
