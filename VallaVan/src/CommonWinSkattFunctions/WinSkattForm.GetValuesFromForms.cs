/*
 * Fills the fields of one summary form from values on other forms, with pageNo choosing the target
 * form and the source forms. Each case first checks that its target form exists. It then reads a
 * marker string on that target. When the marker names the expected return type and a matching
 * source form exists, values are read with GetField, GetXField and GetOneOfTwoValues, combined,
 * and written with SetField. Otherwise the case hands off to helper methods with a string tag.
 * Several derived values read back target fields written earlier in the same case, so the order of
 * the SetField calls matters.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;



using CoreMainForm;
using CoreCommonTypes;
using CoreSharedResources;
using CoreFormModel;

namespace CommonWinSkattFunctions
{
	#region WinSkattForm

	public partial class WinSkattForm : MainForm
	{

	#region GetValuesFromForms public -------------------------------------------------------------------------------------------------------		

	/// <summary>
	/// Nothing is returned: every effect of a call is a field write made through SetField or by the
	/// helper methods called in the fallback branches.
	/// </summary>
	public void GetValuesFromForms(long pageNo)
	{
	
		// Only page numbers 1 to 6 are handled, and any other value leaves the switch without
		// writing anything. Cases come in pairs that apply largely the same rules to different
		// targets: 900 and 910, 905 and 915, 920 and 925. Each case in a pair has its own fallback
		// tag.
		switch (pageNo)
		{
		
			case 1: //Nä1
					// Without target form 900 there is nowhere to write, so the method returns
					// before anything is read.
					if (!FormExist(900,1))
						return;
						
					// The detailed transfer runs only when 900010037 holds exactly "INK1" and form
					// 102 exists. Any other text, including an empty string, takes the else
					// branch, which delegates to the helpers with the "SB" tag.
					if (GetXField(900010037,1)=="INK1" && FormExist(102,1))
					{
							
							
						double day_old_rate_begr;
						double sum_old_rate_begr;
						day_old_rate_begr	=	0; 
						sum_old_rate_begr	=	0;	
						
						// Whether form 535 is linked to form 102 is tested with the first multiple
						// of 535 only. When that link holds, every multiple of 535 is scanned
						// below.
						if  (FormModel.IsLinkedTo(535, GetFirstMultNoInForm(535), 102, 1))
						{
							
							long				colForm;
							long				col;
							long				section;
							

							colForm=535;

											
							section=GetFirstMultNoInForm(colForm);
							
							// Multiples are walked with GetFirstMultNoInForm and then
							// GetNextMultNoInForm, and a returned 0 ends the walk. If the first
							// call already returns 0, the sum stays 0.
							while (section!=0)
							{
		
								// Steps by 3 from 535000004 to 535000025 inclusive, so eight
								// fields are visited per multiple: 004, 007, 010, 013, 016, 019,
								// 022 and 025. Only values below 1000 are added. For example, with
								// 400, 1200 and 300 in one multiple, 1200 is skipped and 700 is
								// added.
								for (col=535000004; col<=535000025; col=col+3)
								{
									if (GetField(col,section)<1000)
										sum_old_rate_begr	=	sum_old_rate_begr+	GetField(col,section);
								}
								section=GetNextMultNoInForm(colForm,section);
							}
						}
						else
						{
							if (GetMainForm(null)==102)
							{
								if (GetField(102000027,1)<1000)
									day_old_rate_begr	=	GetField(102000027,1);
								if (GetField(102005028,1)<1000)
									day_old_rate_begr	=	GetField(102005028,1);
								if (GetField(102005029,1)<1000)
									day_old_rate_begr	=	GetField(102005029,1);
							}
						}
						// The sum is written into 900000124 unless 900000141 equals 1, in which
						// case whatever 900000124 already held is kept. When form 535 is not
						// linked, the sum is still 0 here, so 0 is written.
						if (GetField(900000141,1) != 1)
							SetField(900000124, sum_old_rate_begr);
						
						// All remaining transfers from form 102 happen only when GetMainForm(null)
						// returns 102. Otherwise this branch has touched at most 900000124.
						if (GetMainForm(null)==102)
						{
							SetField(900000093, false);


							// The two fields get fixed strings only when 900000112 is empty. A
							// value already present in 900000112 is therefore never replaced, and
							// in that case 900000113 is left alone too.
							if (GetXField(900000112,1).Length==0)
							{
								SetField(900000112, "20031210");
								SetField(900000113, "20040312");
							}
							
							// 900005034 is copied only when form 102 is linked to form 266 or to
							// form 265; otherwise it keeps its earlier value.
							if ((IsLinked(102,266))||(IsLinked(102,265)))
							{
								SetField(900005034, GetField(102000908,1));
							}
							
							SetField(900000027, CTMath.RoundDown(1,(GetField(102000706,1)+GetField(102000723,1))));
							if  (IsLinked(102, 535))
							{
								SetField(900005032, GetField(102000925,1));
							}

							SetField(900000010, GetField(102000029,1));		
							SetField(900000012, GetOneOfTwoValues(102000020,102000021,1));
							
							SetField(900000017, GetField(102000960,1));


							double	sumValues;

							// Six GetOneOfTwoValues pairs plus 102000029 are added into one total.
							// The same pairs are also written one by one to 900010101 through
							// 900010106, and 102000029 to 900010107, so the total and its parts
							// come from the same sources.
							sumValues	=	0;
							sumValues	=	GetOneOfTwoValues(102000010,102000011,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000012,102000013,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000020,102000021,1);		
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000022,102000023,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000024,102000025,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000027,102000028,1);

							sumValues	=	sumValues	+	GetField(102000029,1);

							SetField(900000135, sumValues,1);		


							SetField(900000136, GetField(102000014,1));

							SetField(900000137, GetField(102000016,1));
							

							SetField(900000138, GetField(102000017,1));
							
							
							SetField(900000139, GetField(102000018,1));
							

							SetField(900000018, GetField(102005028,1)+GetField(102005029,1));

							
							SetField(900000019, GetField(102005034,1)+GetField(102005035,1));

							SetField(900000021, GetField(102005029,1));

							SetField(900000106, CTMath.PosValue(GetField(102005039,1)-GetField(102005040,1)));

							SetField(900000020, GetField(102005080,1)+GetOneOfTwoValues(102000032,102000033,1));						


							SetField(900010101, GetOneOfTwoValues(102000010,102000011,1));		

							SetField(900010102, GetOneOfTwoValues(102000012,102000013,1));		
							
							SetField(900010103, GetOneOfTwoValues(102000020,102000021,1));		

							SetField(900010104, GetOneOfTwoValues(102000022,102000023,1));		

							SetField(900010105, GetOneOfTwoValues(102000024,102000025,1));		

							SetField(900010106, GetOneOfTwoValues(102000027,102000028,1));



							SetField(900010107, GetField(102000029,1));		


							// 102000049 is scaled by 0.7333333333333333 before 102000961 is added.
							// For example, 3000 in 102000049 and 500 in 102000961 give 2200 + 500
							// = 2700.
							SetField(900000022, GetField(102000961,1)+GetField(102000049,1)*0.7333333333333333);		
							

							SetField(900000190, GetField(102005928,1));		

							SetField(900000100, GetOneOfTwoValues(102000022,102000023,1));		

							SetField(900000061, CTMath.PosValue(GetField(102005043,1)));

							SetField(900000074, CTMath.PosValue(GetField(102005058,1)));

							// The same sum over the multiples of forms 187 and 196 is computed
							// twice and stored in both 900000071 and 900000034. 900000071 must be
							// written at this point because the 900000158 formula and maxSjuk
							// below read it back with GetField.
							SetField(900000071, SumSpecialFieldsOnAllMultiples(102, 187, 187000023, 187005072, "", 0)+
							SumSpecialFieldsOnAllMultiples(102, 196, 196000011, 196000048, "", 0));

							SetField(900000034, SumSpecialFieldsOnAllMultiples(102, 187, 187000023, 187005072, "", 0)+
							SumSpecialFieldsOnAllMultiples(102, 196, 196000011, 196000048, "", 0));

							// Builds one value from form 102 fields minus a series of deductions,
							// and passes the whole result to CTMath.PosValue. 102000014 has 10000
							// taken off, and 102000018 has 5000 taken off, inside
							// CTMath.MaxValue(0, …) before each is subtracted. The last subtracted
							// group reads 900000120, which this method does not set. It also reads
							// the just-written 900000071, passed with 102005028 + 102005029 to
							// CTMath.MinValue.
							SetField(900000158,CTMath.PosValue(GetField(102005028,1)+GetField(102005029,1)+GetField(102000929,1)+
							GetField(102000928,1)+
							CTMath.PosValue((GetOneOfTwoValues(102000027,102000028,1) - GetField(102000946,1)))+
							CTMath.PosValue((GetOneOfTwoValues(102000024,102000025,1) - GetField(102000947,1)))-
							CTMath.MaxValue(0,(GetField(102000014,1)-10000))-
							GetField(102000016,1)-
							GetField(102000017,1)-		
							CTMath.MaxValue(0,(GetField(102000018,1)-5000))-
							GetOneOfTwoValues(102000032,102000033,1)-						
							(GetField(102005080,1) + GetField(900000120,1) +
							CTMath.MinValue(GetField(900000071,1),
							GetField(102005028,1) + GetField(102005029,1)))));


							double 	AktivTjansteAktivEgen;
								
							AktivTjansteAktivEgen	=	0;			
							// The first term subtracts 102000981 from the 102000010/102000011 pair
							// value. The second term is 102000016 + 102000018, minus the
							// 102000012/102000013 pair value, minus 5000. Each term goes through
							// CTMath.PosValue, and their difference passes through it once more
							// before it is stored in 900000123.
							AktivTjansteAktivEgen	=	CTMath.PosValue(GetOneOfTwoValues(102000010, 102000011, 1) - GetField(102000981, 1)) -
							CTMath.PosValue(GetField(102000016, 1) + GetField(102000018, 1) - GetOneOfTwoValues(102000012, 102000013, 1) - 5000);
							
							SetField(900000123, CTMath.PosValue(AktivTjansteAktivEgen));	
							
							
							SetField(900000169, GetField(102000981, 1));
							

							double	maxSjuk;
							double	MaxSjukandPensionGodkända;
							maxSjuk	=0;
							
							
							// Passes 102005028 + 102005029 and the 900000071 total written above
							// to CTMath.MaxValue. The PosValue of the 102000027/102000028 pair is
							// then added, and the sum goes to 900000126.
							maxSjuk	= CTMath.MaxValue(GetField(102005028, 1)+GetField(102005029, 1), GetField(900000071,
							1));
							
							
							MaxSjukandPensionGodkända	=	0;
							MaxSjukandPensionGodkända	=	maxSjuk + CTMath.PosValue(GetOneOfTwoValues(102000027, 102000028, 1));
							
							
							SetField(900000126, MaxSjukandPensionGodkända);

							SetField(900000025, GetField(102005042,1));
							SetField(900000052, GetField(102000080,1));
							SetField(900000082, GetField(102000083,1));
							SetField(900000054, GetField(102000089,1));
							SetField(900000051, GetField(102005125,1));
							SetField(900000055, GetField(102005120,1));
							SetField(900000056, GetField(102005123,1));
							SetField(900000073, GetField(102005129,1));
							SetField(900000072, GetField(102005132,1));
							SetField(900000171, GetField(102005134,1));
							SetField(900000170, GetField(102005136,1));

							// 900000132 and 900000107 are reset to 0 and 1 first. Paths below that
							// set neither field therefore leave these defaults rather than values
							// from an earlier run.
							SetField(900000132, 0);
							SetField(900000107, 1);

							// With 102000092 non-zero, 900000132 takes that value only when
							// 102000035 is "X". In that case 900000107 becomes 0 when 102000931 is
							// "X" and 1 otherwise. With 102000092 zero, the 102000930 and
							// 102000931 checks run in that order and the second overwrites the
							// first. If both are "X", 900000107 ends as 0, and 900000132 takes
							// 102000083 when 102000035 is "X". If neither is "X", the defaults
							// remain.
							if (GetField(102000092,1) != 0)
							{
								if (GetXField(102000035,1)=="X")
								{
									SetField(900000132, GetField(102000092,1));
								}
								
								if (GetXField(102000931,1)=="X")
								{
									SetField(900000107, 0);
								}
								else
								{
									SetField(900000107, 1);
								}
							}
							else
							{
								if (GetXField(102000930,1)=="X")
								{
									if (GetXField(102000035,1)=="X")
									{
										SetField(900000132, GetField(102000080,1));
									}
									SetField(900000107, 1);
								}

								if (GetXField(102000931,1)=="X")
								{
									if (GetXField(102000035,1)=="X")
									{
										SetField(900000132, GetField(102000083,1));
									}
									SetField(900000107, 0);
								}
							}
							
							
							SetField(900000024, GetOneOfTwoValues(102000027,102000028,1));		

							SetField(900000026, GetField(102005041,1));		


							SetField(900000060, GetOneOfTwoValues(102000091,102000063,1) 
							+ GetField(102005059,1));	

							SetField(900000095, GetOneOfTwoValues(102000061,102000062,1));	


							SetField(900000028, GetOneOfTwoValues(102000010,102000011,1)+GetOneOfTwoValues(102000012,102000013,1));	

							SetField(900005151, GetOneOfTwoValues(102000030,102000031,1));	

							SetField(900000148, GetOneOfTwoValues(102000040,102000041,1));	
							SetField(900000149, GetField(102000046,1));	
							SetField(900000150, GetOneOfTwoValues(102000050,102000051,1));	
							SetField(900000151, GetField(102000056,1));	
							SetField(900000152, GetOneOfTwoValues(102000042,102000043,1));	
							SetField(900000153, GetOneOfTwoValues(102000057,102000058,1));	
							SetField(900000154, GetField(102005070,1));	
							SetField(900000155, GetField(102005071,1));	
							SetField(900000156, GetOneOfTwoValues(102000047,102000048,1));	
							SetField(900000157, GetOneOfTwoValues(102000064,102000065,1));	
							SetField(900000172, GetField(102000049,1));	
							SetField(900000173, GetField(102000052,1));	
							SetField(900000174, GetField(102000066,1));	
							SetField(900000175, GetField(102000067,1));
							
							SetField(900000159, GetField(102000998,1));

							// Values under 2000 are stored as 0: 1500 becomes 0, while 2500 is
							// stored as 2500.
							if (GetField(102000044,1)<2000)
								SetField(900010109, 0);
							else
								SetField(900010109, GetField(102000044,1));													

							
							long			formNoM;
							long			fieldNoRow;

							double 			totValue;


							// totValue first accumulates 196010048 over every multiple of form
							// 196, then 185000085 over every multiple of form 185. Each walk uses
							// the first/next calls that stop at 0, and the combined total goes to
							// 900000075.
							fieldNoRow=196010048;
							formNoM=GetFirstMultNoInForm(196);
							totValue=0;

							while (formNoM!=0)
							{
								totValue=totValue+GetField(fieldNoRow,formNoM);
								formNoM=GetNextMultNoInForm(196, formNoM);
							}
							
							fieldNoRow=185000085;
							formNoM=GetFirstMultNoInForm(185);

							while (formNoM!=0)
							{
								totValue=totValue+GetField(fieldNoRow,formNoM);
								formNoM=GetNextMultNoInForm(185, formNoM);
							}

							
							SetField(900000075, totValue);

						}
						
					}	
					else
					{
						// The fallback runs when the marker is not "INK1" or form 102 is missing.
						// InitializeValues runs first, then the four GetValuesFrom helpers, all
						// with the tag "SB".
						InitializeValues("SB");
						GetValuesFrom4301("SB");
						GetValuesFrom4302("SB");
						GetValuesFrom4620("SB");
						GetValuesFrom4314toSB("SB");
					}
					break;

			case 2: //Nä1NE
					// Mirrors case 1 for target form 910, with "SBNE" as the fallback tag.
					// 910000017, 910000158 and 910000123 use their own formulas here, and the loop
					// over forms 196 and 185 is not part of this case.
					if (!FormExist(910,1))
						return;

					if (GetXField(910010037,1)=="INK1" && FormExist(102,1))
					{
							
							
						double day_old_rate_begr;
						double sum_old_rate_begr;
						day_old_rate_begr	=	0; 
						sum_old_rate_begr	=	0;	
						
						if  (FormModel.IsLinkedTo(535, GetFirstMultNoInForm(535), 102, 1))
						{
							
							long				colForm;
							long				col;
							long				section;
							

							colForm=535;

											
							section=GetFirstMultNoInForm(colForm);
							
							while (section!=0)
							{
		
								for (col=535000004; col<=535000025; col=col+3)
								{
									if (GetField(col,section)<1000)
										sum_old_rate_begr	=	sum_old_rate_begr+	GetField(col,section);
								}
								section=GetNextMultNoInForm(colForm,section);
							}
						}
						else
						{
							if (GetMainForm(null)==102)
							{
								if (GetField(102000027,1)<1000)
									day_old_rate_begr	=	GetField(102000027,1);
								if (GetField(102005028,1)<1000)
									day_old_rate_begr	=	GetField(102005028,1);
								if (GetField(102005029,1)<1000)
									day_old_rate_begr	=	GetField(102005029,1);
							}
						}
						if (GetField(910000141,1) != 1)
							SetField(910000124, sum_old_rate_begr);
						
						if (GetMainForm(null)==102)
						{
							SetField(910000093, false);


							if (GetXField(910000112,1).Length==0)
							{
								SetField(910000112, "20031210");
								SetField(910000113, "20040312");
							}
							
							if ((IsLinked(102,266))||(IsLinked(102,265)))
							{
								SetField(910005034, GetField(102000908,1));
							}
							
							SetField(910000027, CTMath.RoundDown(1,(GetField(102000706,1)+GetField(102000723,1))));
							if  (IsLinked(102, 535))
							{
								SetField(910005032, GetField(102000925,1));
							}

							SetField(910000010, GetField(102000029,1));		
							SetField(910000012, GetOneOfTwoValues(102000020,102000021,1));

							double	sinkningTest;
							double	sinkningOver10000;
							double	minOfZeroAndSinkning;
							double	SinkningMax;

							
							sinkningTest	=	0;
							// sinkningTest is always 0, and sinkningOver10000 is never negative. The
							// MinValue therefore always yields 0, and the stored value equals the
							// source field alone.
							sinkningOver10000	=	CTMath.MaxValue(0,CTMath.PosValue(GetField(102000014,1)-10000));
							minOfZeroAndSinkning	=	CTMath.MinValue(sinkningTest,sinkningOver10000);
							
							SinkningMax	=	0;
							SinkningMax	=	GetField(102000960,1) + minOfZeroAndSinkning ;
							
							// 910000017 gets 102000960 plus minOfZeroAndSinkning; 102000014 enters
							// only through that term.
							SetField(910000017, SinkningMax);

							double	sumValues;

							sumValues	=	0;
							sumValues	=	GetOneOfTwoValues(102000010,102000011,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000012,102000013,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000020,102000021,1);		
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000022,102000023,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000024,102000025,1);							
							sumValues	=	sumValues	+	GetOneOfTwoValues(102000027,102000028,1);

							sumValues	=	sumValues	+	GetField(102000029,1);

							SetField(910000135, sumValues,1);		


							SetField(910000136, GetField(102000014,1));

							SetField(910000137, GetField(102000016,1));
							

							SetField(910000138, GetField(102000017,1));
							
							
							SetField(910000139, GetField(102000018,1));
							

							SetField(910000018, GetField(102005028,1)+GetField(102005029,1));

							
							SetField(910000019, GetField(102005034,1)+GetField(102005035,1));


							SetField(910000106, CTMath.PosValue(GetField(102005039,1)-GetField(102005040,1)));

							SetField(910000020, GetField(102005080,1)+GetOneOfTwoValues(102000032,102000033,1));						


							SetField(910010101, GetOneOfTwoValues(102000010,102000011,1));		

							SetField(910010102, GetOneOfTwoValues(102000012,102000013,1));		
							
							SetField(910010103, GetOneOfTwoValues(102000020,102000021,1));		

							SetField(910010104, GetOneOfTwoValues(102000022,102000023,1));		

							SetField(910010105, GetOneOfTwoValues(102000024,102000025,1));		

							SetField(910010106, GetOneOfTwoValues(102000027,102000028,1));



							SetField(910010107, GetField(102000029,1));		



							SetField(910000022, GetField(102000961,1)+GetField(102000049,1)*0.7333333333333333);		
							

							SetField(910000190, GetField(102005928,1));		

							SetField(910000100, GetOneOfTwoValues(102000022,102000023,1));		

							SetField(910000061, CTMath.PosValue(GetField(102005043,1)));

							SetField(910000074, CTMath.PosValue(GetField(102005058,1)));

							SetField(910000071, SumSpecialFieldsOnAllMultiples(102, 187, 187000023, 187005072, "", 0)+
							SumSpecialFieldsOnAllMultiples(102, 196, 196000011, 196000048, "", 0));

							SetField(910000034, SumSpecialFieldsOnAllMultiples(102, 187, 187000023, 187005072, "", 0)+
							SumSpecialFieldsOnAllMultiples(102, 196, 196000011, 196000048, "", 0));

							// This sum adds only 102005028, 102005029 and 102000928 before the
							// deductions. The last group adds 910000120 and the whole of 910000071
							// without passing it through CTMath.MinValue.
							SetField(910000158,CTMath.PosValue(GetField(102005028,1)+GetField(102005029,1)+GetField(102000928,1)-
							
							CTMath.MaxValue(0,(GetField(102000014,1)-10000))-
							GetField(102000016,1)-
							GetField(102000017,1)-		
							CTMath.MaxValue(0,(GetField(102000018,1)-5000))-
							
							GetOneOfTwoValues(102000032,102000033,1)-						
							(GetField(102005080,1) + GetField(910000120,1) + GetField(910000071,1))));
							
							double	deklNettoLön;
							// Unlike case 1, the second term leaves 102000018 out. The difference
							// is passed through CTMath.RoundDown with 100 as its first argument,
							// and CTMath.PosValue is applied when it is stored.
							deklNettoLön		=	CTMath.RoundDown(100, (CTMath.PosValue(GetOneOfTwoValues(102000010,102000011,1) - GetField(102000981,1)) -
							CTMath.PosValue(GetField(102000016,1) - GetOneOfTwoValues(102000012,102000013,1) - 5000)));
							
							SetField(910000123, CTMath.PosValue(deklNettoLön));		
							

							SetField(910000169, GetField(102000981,1));
							
							double	maxSjuk;
							double	MaxSjukandPensionGodkända;
							maxSjuk	=0;
							
							
							maxSjuk	= CTMath.MaxValue(GetField(102005028, 1)+GetField(102005029, 1), GetField(910000071,
							1));
							
							
							MaxSjukandPensionGodkända	=	0;
							MaxSjukandPensionGodkända	=	maxSjuk + CTMath.PosValue(GetOneOfTwoValues(102000027, 102000028, 1));
							
							
							SetField(910000126, MaxSjukandPensionGodkända);
							
							SetField(910000025, GetField(102005042,1));
							SetField(910000052, GetField(102000080,1));
							SetField(910000082, GetField(102000083,1));
							SetField(910000054, GetField(102000089,1));
							SetField(910000051, GetField(102005125,1));
							SetField(910000055, GetField(102005120,1));
							SetField(910000056, GetField(102005123,1));
							SetField(910000073, GetField(102005129,1));
							SetField(910000072, GetField(102005132,1));
							SetField(910000171, GetField(102005134,1));
							SetField(910000170, GetField(102005136,1));
							
							SetField(910000132, 0);
							SetField(910000107, 1);

							// Same branching as for 900000132 and 900000107 in case 1: with
							// 102000092 zero and both 102000930 and 102000931 marked "X", the
							// later 102000931 check decides both fields.
							if (GetField(102000092,1) != 0)
							{
								if (GetXField(102000035,1)=="X")
								{
									SetField(910000132, GetField(102000092,1));
								}
								
								if (GetXField(102000931,1)=="X")
								{
									SetField(910000107, 0);
								}
								else
								{
									SetField(910000107, 1);
								}
							}
							else
							{
								if (GetXField(102000930,1)=="X")
								{
									if (GetXField(102000035,1)=="X")
									{
										SetField(910000132, GetField(102000080,1));
									}
									SetField(910000107, 1);
								}

								if (GetXField(102000931,1)=="X")
								{
									if (GetXField(102000035,1)=="X")
									{
										SetField(910000132, GetField(102000083,1));
									}
									SetField(910000107, 0);
								}
							}
							
							
							SetField(910000024, GetOneOfTwoValues(102000027,102000028,1));		

							SetField(910000026, GetField(102005041,1));		


							SetField(910000060, GetOneOfTwoValues(102000091,102000063,1) 
							+ GetField(102005059,1));	

							SetField(910000095, GetOneOfTwoValues(102000061,102000062,1));	


							SetField(910000028, GetOneOfTwoValues(102000010,102000011,1)+GetOneOfTwoValues(102000012,102000013,1));	

							SetField(910005151, GetOneOfTwoValues(102000030,102000031,1));	

							SetField(910000148, GetOneOfTwoValues(102000040,102000041,1));	
							SetField(910000149, GetField(102000046,1));	
							SetField(910000150, GetOneOfTwoValues(102000050,102000051,1));	
							SetField(910000151, GetField(102000056,1));	
							SetField(910000152, GetOneOfTwoValues(102000042,102000043,1));	
							SetField(910000153, GetOneOfTwoValues(102000057,102000058,1));	
							SetField(910000154, GetField(102005070,1));	
							SetField(910000155, GetField(102005071,1));	
							SetField(910000156, GetOneOfTwoValues(102000047,102000048,1));	
							SetField(910000157, GetOneOfTwoValues(102000064,102000065,1));	
							SetField(910000172, GetField(102000049,1));	
							SetField(910000173, GetField(102000052,1));	
							SetField(910000174, GetField(102000066,1));	
							SetField(910000175, GetField(102000067,1));
							
							SetField(910000159, GetField(102000998,1));

							if (GetField(102000044,1)<2000)
								SetField(910010109, 0);
							else
								SetField(910010109, GetField(102000044,1));													
						}
					}	
					else
					{
						InitializeValues("SBNE");
						GetValuesFrom4301("SBNE");
						GetValuesFrom4302("SBNE");
						GetValuesFrom4620("SBNE");
						GetValuesFrom4314toSB("SBNE");
					}
					break;
		
		
			case 3: //Nä2
					// Without target form 905 the method returns before anything is read.
					if (!FormExist(905,1))
						return;
					
					// The branch for form 135 is tried before the one for form 182, so when both
					// exist only form 135 is read. Both branches apply the same rules and differ
					// only in the source form.
					if (GetXField(905010003,1)=="INK2" && FormExist(135,1))
					{
					
						double MinAfterInterest;
						
						// 905000012 and 905000011 are zeroed on every run; this branch writes
						// nothing else to them.
						SetField(905000012, 0);
						SetField(905000011, 0);

						MinAfterInterest = GetField(135000021, 1) - GetField(135000031, 1);
						
						// Negative differences are clamped to 0. For example, 500 in 135000021 and
						// 800 in 135000031 give -300, stored as 0; 800 and 500 give 300.
						if (MinAfterInterest<0)
							MinAfterInterest=0;
						
						SetField(905000020, MinAfterInterest);

						SetField(905000003, GetField(135000023, 1));
						SetField(905000002, GetField(135000024, 1));
					
						double diffValue;
						
						diffValue = GetField(135000012, 1) - GetField(135000013, 1);
					
						// The sign of the difference chooses the rounding call. A negative
						// difference goes through CTMath.RoundUp, and zero or a positive one
						// through CTMath.RoundDown, both with 10 as the first argument.
						if (diffValue < 0)
							SetField(905000001, CTMath.RoundUp(10, diffValue));
						else 
							SetField(905000001, CTMath.RoundDown(10, diffValue));
						
						SetField(905000040, GetField(135000072, 1));
						SetField(905000041, GetField(135000074, 1));
						SetField(905000042, GetField(135000064, 1));
						SetField(905000049, GetField(135000065, 1));
						SetField(905000043, GetField(135000052, 1));
						SetField(905000044, GetField(135000062, 1));
						SetField(905000045, GetField(135000077, 1));
						SetField(905000046, GetField(135000082, 1));
						SetField(905000047, GetField(135000086, 1));
						SetField(905000048, GetField(135000088, 1));
					}
					else if (GetXField(905010003,1)=="INK2" && FormExist(182,1))
					{
					
						double MinAfterInterest;
						
						SetField(905000012, 0);
						SetField(905000011, 0);

						// Same clamp as in the form 135 branch, reading the matching fields of
						// form 182.
						MinAfterInterest = GetField(182000021, 1) - GetField(182000031, 1);
						
						if (MinAfterInterest<0)
							MinAfterInterest=0;
						
						SetField(905000020, MinAfterInterest);

						SetField(905000003, GetField(182000023, 1));
						SetField(905000002, GetField(182000024, 1));

						
						double diffValue;
						diffValue = GetField(182000012, 1) - GetField(182000013, 1);
					
						if (diffValue < 0)
							SetField(905000001, CTMath.RoundUp(10, diffValue));
						else 
							SetField(905000001, CTMath.RoundDown(10, diffValue));
						
						SetField(905000040, GetField(182000072, 1));
						SetField(905000041, GetField(182000074, 1));
						SetField(905000042, GetField(182000064, 1));
						SetField(905000049, GetField(182000065, 1));
						SetField(905000043, GetField(182000052, 1));
						SetField(905000044, GetField(182000062, 1));
						SetField(905000045, GetField(182000077, 1));
						SetField(905000046, GetField(182000082, 1));
						SetField(905000047, GetField(182000086, 1));
						SetField(905000048, GetField(182000088, 1));
					}
					
					else
					
						GetBSValuesFromForms("BS");
					// Reached after either source branch, or after GetBSValuesFromForms("BS") when
					// the marker is not "INK2" or neither form 135 nor form 182 exists.
					break;
		
		
			case 4: //Nä2 NE
					// Same rules as case 3, but written to form 915, with "BSNY" as the fallback
					// tag.
					if (!FormExist(915, 1))
						return;
						
					if (GetXField(915010003,1)=="INK2" && FormExist(135,1))
					{
					
						double MinAfterInterest;
						
						// The marker read comes from the source form here, while the values below
						// go to form 915.
						string		AgarTyp = GetXField(135000007, 1);
					
						SetField(915000012, 0);
						SetField(915000011, 0);

						MinAfterInterest = GetField(135000021, 1) - GetField(135000031, 1);
						
						if (MinAfterInterest<0)
							MinAfterInterest=0;
						
						SetField(915000020, MinAfterInterest);

						SetField(915000003, GetField(135000023, 1));
						SetField(915000002, GetField(135000024, 1));
					
						double diffValue;
						diffValue = GetField(135000012, 1) - GetField(135000013, 1);
					
						// As in case 3, a negative difference uses CTMath.RoundUp and any other
						// uses CTMath.RoundDown, both with 10 as the first argument.
						if (diffValue < 0)
							SetField(915000001, CTMath.RoundUp(10, diffValue));
						else 
							SetField(915000001, CTMath.RoundDown(10, diffValue));
						
						SetField(915000040, GetField(135000072, 1));
						SetField(915000041, GetField(135000074, 1));
						SetField(915000042, GetField(135000064, 1));
						SetField(915000049, GetField(135000065, 1));
						SetField(915000043, GetField(135000052, 1));
						SetField(915000044, GetField(135000062, 1));
						SetField(915000045, GetField(135000077, 1));
						SetField(915000046, GetField(135000082, 1));
						SetField(915000047, GetField(135000086, 1));
						SetField(915000048, GetField(135000088, 1));
					}
					else if (GetXField(915010003,1)=="INK2" && FormExist(182,1))
					{
					
						double MinAfterInterest;
						
						string		AgarTyp	= GetXField(182000007, 1);

						SetField(915000012, 0);
						SetField(915000011, 0);

						MinAfterInterest = GetField(182000021, 1) - GetField(182000031, 1);
						
						if (MinAfterInterest<0)
							MinAfterInterest=0;
						
						SetField(915000020, MinAfterInterest);

						SetField(915000003, GetField(182000023, 1));
						SetField(915000002, GetField(182000024, 1));
					
						double diffValue;
						diffValue = GetField(182000012, 1) - GetField(182000013, 1);
					
						if (diffValue < 0)
							SetField(915000001, CTMath.RoundUp(10, diffValue));
						else 
							SetField(915000001, CTMath.RoundDown(10, diffValue));
						
						SetField(915000040, GetField(182000072, 1));
						SetField(915000041, GetField(182000074, 1));
						SetField(915000042, GetField(182000064, 1));
						SetField(915000049, GetField(182000065, 1));
						SetField(915000043, GetField(182000052, 1));
						SetField(915000044, GetField(182000062, 1));
						SetField(915000045, GetField(182000077, 1));
						SetField(915000046, GetField(182000082, 1));
						SetField(915000047, GetField(182000086, 1));
						SetField(915000048, GetField(182000088, 1));

					}
					
					else
					
						GetBSValuesFromForms("BSNY");
					break;
			
		
			case 5: //Nä3
					if (!FormExist(920,1))
						return;
						
					// Form 190 is tried before form 214, so when both exist only form 190 is read.
					// The two branches share the same rules.
					if (GetXField(920010003,1)=="INK3" && FormExist(190,1))
					{
					
						string BygglovDatum = GetXField(190000010, 1);
						
						SetField(920000012, 0);
						SetField(920000020, 0);
						
						double UBV;

						UBV = GetField(190000036, 1) - GetField(190000043, 1);
						
						// The difference is clamped at 0. For example, 300 in 190000036 and 450 in
						// 190000043 give -150, stored as 0.
						if (UBV<0)
							UBV=0;
						
						// When BygglovDatum is not empty it must have at least four characters, or
						// Substring throws ArgumentOutOfRangeException. The clamped value goes to
						// 920000012 when those four characters parse to a number below 1997.
						// Otherwise, including for an empty string, it goes to 920000020, and the
						// other field keeps the 0 set above.
						if (BygglovDatum.Length!=0 && FormatString.StringToLong(BygglovDatum.Substring(0,4))<1997)
							SetField(920000012, UBV);
						else
							SetField(920000020, UBV);

						SetField(920000002, GetField(190000039, 1));
						SetField(920000003, GetField(190000037, 1));
						SetField(920000001, GetField(190000031, 1));
						SetField(920000040, GetField(190000150, 1));
						SetField(920000041, GetField(190000160, 1));
						SetField(920000042, GetField(190000146, 1));
						SetField(920000049, GetField(190000147, 1));
						SetField(920000043, GetField(190000140, 1));
						SetField(920000044, GetField(190000144, 1));
						SetField(920000045, GetField(190000094, 1));
						SetField(920000046, GetField(190000104, 1));
						SetField(920000047, GetField(190000112, 1));
						SetField(920000048, GetField(190000170, 1));
					}
					else if (GetXField(920010003,1)=="INK3" && FormExist(214,1))
					{
					
						string BygglovDatum = GetXField(214000010, 1);
						
						SetField(920000012, 0);
						SetField(920000020, 0);
						
						
						double UBV;

						UBV = GetField(214000036, 1) - GetField(214000043, 1);
						
						if (UBV<0)
							UBV=0;
						
						// Same test as in the form 190 branch, applied to 214000010.
						if (BygglovDatum.Length!=0 && FormatString.StringToLong(BygglovDatum.Substring(0,4))<1997)
							SetField(920000012, UBV);
						else
							SetField(920000020, UBV);

						SetField(920000002, GetField(214000039, 1));
						SetField(920000003, GetField(214000037, 1));
						SetField(920000001, GetField(214000031, 1));
						SetField(920000040, GetField(214000150, 1));
						SetField(920000041, GetField(214000160, 1));
						SetField(920000042, GetField(214000146, 1));
						SetField(920000049, GetField(214000147, 1));
						SetField(920000043, GetField(214000140, 1));
						SetField(920000044, GetField(214000144, 1));
						SetField(920000045, GetField(214000094, 1));
						SetField(920000046, GetField(214000104, 1));
						SetField(920000047, GetField(214000112, 1));
						SetField(920000048, GetField(214000170, 1));
					}
					else
					{
					
						// The fallback for case 5 runs the two helpers in this order, both with
						// the tag "SS".
						GetValuesFrom4620toSS("SS");
						GetValuesFrom4313toSS("SS");
					}
						
					break;
			
			
			case 6: //Nä3 NY
					{
					// Unlike cases 1 to 5, a missing form 925 does not return early; the whole
					// block is skipped and break is reached, with the same effect.
					if (FormExist(925,1))
					{
						// Applies the rules of case 5 to target form 925. Form 190 is preferred
						// over form 214, and "SSNY" is the fallback tag.
						if (GetXField(925010003,1)=="INK3" && FormExist(190,1))
						{
							
							string BygglovDatum = GetXField(190000010, 1);
							
							SetField(925000012, 0);
							SetField(925000020, 0);
							
							double UBV;
							
							UBV = GetField(190000036, 1) - GetField(190000043, 1);
							
							if (UBV<0)
								UBV=0;
							
							// A non-empty BygglovDatum needs at least four characters, or
							// Substring throws ArgumentOutOfRangeException. A parsed value below
							// 1997 sends UBV to 925000012; any other value, or an empty string,
							// sends it to 925000020.
							if (BygglovDatum.Length!=0 && FormatString.StringToLong(BygglovDatum.Substring(0,4))<1997)
								SetField(925000012, UBV);
							else
								SetField(925000020, UBV);

							SetField(925000002, GetField(190000039, 1));
							SetField(925000003, GetField(190000037, 1));
							SetField(925000001, GetField(190000031, 1));
							SetField(925000040, GetField(190000150, 1));
							SetField(925000041, GetField(190000160, 1));
							SetField(925000042, GetField(190000146, 1));
							SetField(925000049, GetField(190000147, 1));
							SetField(925000043, GetField(190000140, 1));
							SetField(925000044, GetField(190000144, 1));
							SetField(925000045, GetField(190000094, 1));
							SetField(925000046, GetField(190000104, 1));
							SetField(925000047, GetField(190000112, 1));
							SetField(925000048, GetField(190000170, 1));
						}
						else if (GetXField(925010003,1)=="INK3" && FormExist(214,1))
						{
							
							string BygglovDatum = GetXField(214000010, 1);
							
							SetField(925000012, 0);
							SetField(925000020, 0);
							
						double UBV;
						
						UBV = GetField(214000036, 1) - GetField(214000043, 1);
						
						if (UBV<0)
							UBV=0;
						
							if (BygglovDatum.Length!=0 && FormatString.StringToLong(BygglovDatum.Substring(0,4))<1997)
								SetField(925000012, UBV);
							else
								SetField(925000020, UBV);

							SetField(925000002, GetField(214000039, 1));
							SetField(925000003, GetField(214000037, 1));
							SetField(925000001, GetField(214000031, 1));
							SetField(925000040, GetField(214000150, 1));
							SetField(925000041, GetField(214000160, 1));
							SetField(925000042, GetField(214000146, 1));
							SetField(925000049, GetField(214000147, 1));
							SetField(925000043, GetField(214000140, 1));
							SetField(925000044, GetField(214000144, 1));
							SetField(925000045, GetField(214000094, 1));
							SetField(925000046, GetField(214000104, 1));
							SetField(925000047, GetField(214000112, 1));
							SetField(925000048, GetField(214000170, 1));
						}
						else
						{
						
							// The fallback for case 6 calls the same two helpers as case 5, in the
							// same order, but with the tag "SSNY".
							GetValuesFrom4620toSS("SSNY");
							GetValuesFrom4313toSS("SSNY");
						}

					}
					
					break;
					}						
		}
	}	
	#endregion GetValuesFromForms public -------------------------------------------------------------------------------------------------------

	
	}
	
#endregion WinSkattForm
}
