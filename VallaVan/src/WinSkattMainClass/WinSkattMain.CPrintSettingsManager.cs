/*
 * Rearranges WPF FixedDocuments before printing and stores the print preferences they depend on in
 * the registry. When the A3 setting is on, ApplySettings_MinorVariables packs a document flagged
 * as A3 two source canvases per A3 page, rotating and offsetting each one. ApplySettings_Margins
 * moves every canvas onto a fresh page and shifts it by margins converted from millimetres, but it
 * leaves A3-flagged documents to the other method. Both read settings through getters that open
 * the registry wrapper from GetRegistry on every call and parse stored strings, so a value that
 * fails to parse throws. CCrossOverLineUIElementManager compares pairs of fields by control number
 * on a form page and clears the second when both hold the same number; it reacts to text box focus
 * through the form, root and page held in its static fields.
 */
namespace WinSkattMainClass
{
	using System.Collections.Generic;
	using System.IO.Compression;
	using System.Printing;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Effects;
	using System.Xml.Serialization;
	using CommonWinSkattFunctions;
	using CoreBotManager;
	using static CorePrintEngine.WPFContent;
	using CoreFileSerializer;
	using CoreFormModel;
	using CoreMain;
	using CoreMainForm;
	using CoreSharedResources;
	using CoreTableModel;
	using CoreUtilities;
	using CoreWarningManager;
	using CorePrintEngine;
	using CoreCommonTypes;

	public partial class WinSkattMain : MainCore
	{
				
		public partial class CPrintSettingsManager
		{
			/// <summary>
			/// Only rebuilds the document when the Skriv_ut_pa_A3 setting is on and the first
			/// page's Tag is a PrintPageInfo with IsA3 set. In every other case the input document
			/// is returned untouched. When it does rebuild, the canvases are moved out of the
			/// source pages, so the source document is left with empty pages.
			/// </summary>
			public static System.Windows.Documents.FixedDocument 
				ApplySettings_MinorVariables(System.Windows.Documents.FixedDocument fixedDocument, string type)
			{
				// The document must have at least one page, because index 0 is read
				// unconditionally.
				FixedPage firstPage = fixedDocument.Pages[0].Child;
				PrintPageInfo ppi1 = firstPage.Tag as PrintPageInfo;
				if(CPrintSettingsManager.GetMinorVariables().Skriv_ut_pa_A3 && ppi1 != null && ppi1.IsA3)
				{
						// Alternates between 0 and 1, so source pages go onto A3 pages in pairs.
						// Pages 0 and 1 share the first A3 page, and pages 2 and 3 share the
						// second.
						var pageCount = 0;
						FixedDocument doc = new FixedDocument();
						PageContent content = null;
						FixedPage newFixedPage = null;
						 // The paginator keeps the normal page size while each FixedPage below
						 // gets the A3 size, so the two sizes differ on purpose here.
						 doc.DocumentPaginator.PageSize =
							new System.Windows.Size(WinSkattDialogs.PreviewDialog.DataInformation.PageSizeX,
							                        WinSkattDialogs.PreviewDialog.DataInformation.PageSizeY);
						for (int i=0;i<fixedDocument.Pages.Count;i++)
						{

							// A new A3 page is created only on the first canvas of a pair. The
							// second canvas of the pair reuses newFixedPage from the previous
							// iteration.
							if(pageCount == 0)
							{
								content = new PageContent();
								newFixedPage = new FixedPage();
								newFixedPage.Width = WinSkattDialogs.PreviewDialog.DataInformation.A3PageSizeX;
								newFixedPage.Height = WinSkattDialogs.PreviewDialog.DataInformation.A3PageSizeY;
								newFixedPage.Cursor = Cursors.Arrow;
								(content as IAddChild).AddChild(newFixedPage);
								doc.Pages.Add(content);
							}
							
							FixedPage fixedPage = fixedDocument.Pages[i].Child;
							// The first child of each source page must be a Canvas, since its Tag
							// and Margin are used below without a null check.
							Canvas canvas = fixedPage.Children[0] as Canvas;


							var SKV = false; 
							
							
								// M11 and M22 are the display's DPI scale, which is 1.0 at 96 DPI.
								// Multiplying by 96/25.4 turns one millimetre into
								// device-independent units. For example, at 96 DPI a 5 mm margin
								// becomes about 18.9 units, and at 144 DPI (scale 1.5) it becomes
								// about 28.3. PresentationSource.FromVisual returns null when the
								// main window isn't shown, and the call then throws.
								Matrix m = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
								double devicePixelRatioX = m.M11;
								double devicePixelRatioY = m.M22;
								devicePixelRatioX = devicePixelRatioX * 96.0/25.4;
								devicePixelRatioY = devicePixelRatioY * 96.0/25.4;

								// A canvas whose Tag text contains "SKV" takes the SKV margin set
								// instead of the paper margin set.
								if (canvas.Tag != null && canvas.Tag.ToString().Contains("SKV"))
								{
									SKV = true;
								}

								Point MarginsA3= default(Point);
								// Indices 1 and 2 pass page number 1 and get odd-page margins.
								// Index 0 and every index from 3 upward pass 2 and get even-page
								// margins.
								if(i == 1 || i == 2)
								{
									MarginsA3 = GetMargins(1, SKV);
								}
								else
								{
									MarginsA3 = GetMargins(2,SKV);

								}

								// The Y margin goes to the left and the X margin to the top, which
								// is the reverse of ApplySettings_Margins, because the canvas is
								// turned a quarter turn below. Indices 0 and 1 get a negative left
								// and a positive top, and all later indices get the opposite
								// signs.
								if(i == 0 || i == 1)
								{
									canvas.Margin = new Thickness(-MarginsA3.Y*devicePixelRatioY,
									                              MarginsA3.X*devicePixelRatioX,0,0);

								}
								else
								{
									canvas.Margin = new Thickness(MarginsA3.Y*devicePixelRatioY,
									                              -MarginsA3.X*devicePixelRatioX,0,0);
								}
							
								
								
								// firstPage now points at the current source page. The new A3 page
								// takes its PrintPageInfo, so each A3 page ends up tagged with the
								// info of the last source page placed on it.
								firstPage = fixedDocument.Pages[i].Child;
							ppi1 = firstPage.Tag as PrintPageInfo;
							
							canvas.UpdateLayout();

							// The canvas must leave its old parent before it is added to the new
							// page, because a WPF element can have only one parent and Add throws
							// otherwise. Clear removes every child of the source page, not just
							// the canvas.
							firstPage.Children.Clear();
							newFixedPage.Children.Add(canvas);
							newFixedPage.Tag = ppi1;
							//document size A3 = 297 x 420mm
							FixedPage.SetLeft(canvas,0);
							FixedPage.SetTop(canvas, 0);
							// Rotating 90 degrees about the top-left corner moves the canvas into
							// negative X. Translating by its height brings it back, and the
							// vertical offset stacks the second canvas one canvas width below the
							// first. For a canvas 794 wide and 1123 tall, index 0 is translated by
							// (1123, -10) and index 1 by (1123, 804).
							double x = canvas.Width;
							double y = canvas.Height;
							double angle  = 90;
							double scale  = 1;
							double translateY = y;
							double actualY =  pageCount*x;
							if(i == 0)
							{
								
								actualY = actualY - 10;
							}
							if(i == 1)
							{

								actualY = actualY + 10;
							}

							
							// For the second A3 page in duplex mode, a 270 degree turn sends the
							// canvas into negative Y. It is therefore shifted down by
							// (pageCount+1) widths with no X shift. With a width of 794, index 2
							// lands at 774 and index 3 at 1603. In single-sided mode these indices
							// keep the 90 degree layout, with the same -20 and +15 nudges.
							if( i == 2 ||i == 3)
							{
								if(CPrintSettingsManager.GetPageDetails().A3_Duplex != PageDetailsObject.Duplex.Enkelsidig)
								{
									angle = 270;
									actualY = (pageCount+1)*x;

									translateY = 0;
								}

								if(i == 2)
								{

									actualY = actualY - 20;	
								}

								if(i == 3)
								{

									actualY = actualY + 15;
								}
							}
							
							// The group applies scale, then rotation, then translation, and the
							// offsets above are computed for that order. A scale of 1 leaves the
							// size unchanged.
							ScaleTransform Scale = new ScaleTransform(scale,scale);
							RotateTransform Rotate = new RotateTransform(angle);
							TranslateTransform Translate = new TranslateTransform(translateY,actualY);
							TransformGroup groupTransforms = new TransformGroup();
							groupTransforms.Children.Add(Scale);
							groupTransforms.Children.Add(Rotate);
							groupTransforms.Children.Add(Translate);
							canvas.RenderTransform = groupTransforms;
							// An origin of (0,0) rotates about the top-left corner, which is what
							// the translation offsets assume.
							canvas.RenderTransformOrigin = new Point(0,0);
							canvas.UpdateLayout();
							
							// Resets after two canvases so the next source page starts a new A3
							// page. With an odd page count, the last A3 page holds a single
							// canvas.
							pageCount++;
							if(pageCount > 1)
							{
								pageCount = 0;
							}
							
						}

						return doc;
				}
				
				return fixedDocument;
			}
			
			/// <summary>
			/// Only acts for print requests whose type contains "btnPrint" and only when at least
			/// one stored margin is non-zero. It also skips A3-flagged documents when the A3
			/// setting is on. Otherwise it builds a new document with one fresh page per source
			/// page, moves every child across and offsets each canvas by its page's margins.
			/// </summary>
			public static System.Windows.Documents.FixedDocument 
				ApplySettings_Margins(System.Windows.Documents.FixedDocument fixedDocument, string type)
			{
				if(!type.Contains("btnPrint"))
				{
					return fixedDocument;
				}

				// Reads all six margins from the registry, so a stored value that fails to parse
				// throws here.
				if(CPrintSettingsManager.GetMargins().IsEmpty())
				{
					return fixedDocument;
				}
				FixedPage firstPage = fixedDocument.Pages[0].Child;
				PrintPageInfo ppi1 = firstPage.Tag as PrintPageInfo;
				// This is the same condition ApplySettings_MinorVariables uses to rearrange pages,
				// so such documents are returned here without margins.
				if(ppi1 != null && ppi1.IsA3 && CPrintSettingsManager.GetMinorVariables().Skriv_ut_pa_A3)
				{
					return fixedDocument;
				}
				FixedDocument documentToReturn = new FixedDocument();

				documentToReturn.DocumentPaginator.PageSize =
					new System.Windows.Size(WinSkattDialogs.PreviewDialog.DataInformation.PageSizeX,
					                        WinSkattDialogs.PreviewDialog.DataInformation.PageSizeY);

				for (int i=0;i<fixedDocument.Pages.Count;i++)
				{
					PageContent content = new PageContent();
					FixedPage fixedPage = new FixedPage();
					fixedPage.Width = WinSkattDialogs.PreviewDialog.DataInformation.PageSizeX;
					fixedPage.Height = WinSkattDialogs.PreviewDialog.DataInformation.PageSizeY;
					fixedPage.Cursor = Cursors.Arrow;
					(content as IAddChild).AddChild(fixedPage);
					documentToReturn.Pages.Add(content);

					FixedPage firstPageToReturn = fixedDocument.Pages[i].Child;
					// Takes children from index 0 and removes each one before adding it to the new
					// page, because an element can have only one parent. The loop ends when the
					// source page is empty.
					while (firstPageToReturn.Children.Count > 0)
					{
						Canvas canvas = firstPageToReturn.Children[0] as Canvas;
						ppi1 = firstPageToReturn.Tag as PrintPageInfo;
						firstPageToReturn.Children.RemoveAt(0);
						fixedPage.Children.Add(canvas);
					}
					
					for (int ss=0;ss<fixedPage.Children.Count;ss++)
					{
						// Every moved child must be a Canvas, because its Tag and Margin are used
						// without a null check.
						Canvas canvas = fixedPage.Children[ss] as Canvas;

						Matrix m = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
						double devicePixelRatioX = m.M11;
						double devicePixelRatioY = m.M22;
						/* Uses the width and height of the DPI to calculate millimetres */
						/* 25.4 is used to represent inch in millimetres */
						devicePixelRatioX = devicePixelRatioX * 96.0/25.4;
						devicePixelRatioY = devicePixelRatioY * 96.0/25.4;
						
						fixedPage.Tag = ppi1;
						var SKV = false; 
						if (canvas.Tag != null && canvas.Tag.ToString().Contains("SKV"))
						{
							SKV = true;
						}
						
						// Uses the PrintPageInfo page number when there is one, and otherwise the
						// 1-based position. Its parity picks the odd or even margins, so without
						// PrintPageInfo index 2 counts as page 3 and takes the odd margins.
						int pageNumber = i+1;
						if(ppi1 != null)
						{
							pageNumber =(int)ppi1.PageNo;
						}
						Point Margins = GetMargins(pageNumber, SKV);
                       // The X margin becomes the left offset and the Y margin the top offset,
                       // both converted from millimetres. For example, 10 mm at 96 DPI is about
                       // 37.8 units.
                       canvas.Margin = new Thickness(Margins.X * devicePixelRatioX, Margins.Y * devicePixelRatioY, 0, 0);
						canvas.UpdateLayout();
						
					}
					
				}
				return documentToReturn;
			}
			
			
			/// <summary>
			/// Stores the enum as its integer value written as text.
			/// </summary>
			public static void SetColorFormat(ColorFormat colorFormat)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("ColorFormat", ((int)colorFormat).ToString());
				
			}
			
			/// <summary>
			/// The stored text must be an integer or int.Parse throws. The cast does not check that
			/// the number is a defined ColorFormat value.
			/// </summary>
			public static ColorFormat GetColorFormat()
			{
				ModifyRegistry rk = GetRegistry();
				int t = int.Parse(rk.Read("ColorFormat"));
				return (ColorFormat)t;

			}

			/// <summary>
			/// Holds margins in millimetres, as the conversion in ApplySettings_Margins treats
			/// them. Each of the paper and SKV sets has one Y margin and separate X margins for odd
			/// and even pages.
			/// </summary>
			public class MarginsObject
			{
				public double YMarginsPaper;
				public double YMarginsSKV;
				public double XMarginsPaperOdd;
				public double XMarginsPaperEven;
				public double XMarginsSKVOdd;
				public double XMarginsSKVEven;
				
				
				public MarginsObject()
				{}
				public MarginsObject(double _YMarginsPaper, double _YMarginsSKV,double _XMarginsPaperOdd,
				                     double _XMarginsPaperEven,  double _XMarginsSKVOdd,
				                     double _XMarginsSKVEven)
				{
					YMarginsPaper =  _YMarginsPaper;
					YMarginsSKV =  _YMarginsSKV;
					XMarginsPaperOdd = _XMarginsPaperOdd;
					XMarginsPaperEven = _XMarginsPaperEven;
					XMarginsSKVOdd = _XMarginsSKVOdd;
					XMarginsSKVEven = _XMarginsSKVEven;
				}
				
				/// <summary>
				/// Returns true only when all six margins are exactly zero; ApplySettings_Margins
				/// then skips its work.
				/// </summary>
				public bool IsEmpty()
				{
					if(YMarginsPaper == 0 &&
					YMarginsSKV == 0 &&
					XMarginsPaperOdd == 0 &&
					XMarginsPaperEven == 0 &&
					XMarginsSKVOdd == 0 &&
					XMarginsSKVEven == 0)
					{
						return true;
					}
					
					return false;
				}
			}
			
			
			/// <summary>
			/// Writes each double with ToString and GetMargins reads it back with double.Parse,
			/// both under the current culture, so the stored text must match that culture's number
			/// format.
			/// </summary>
			public  static void SetMargins(MarginsObject marginsObject)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("YMarginsPaper", marginsObject.YMarginsPaper.ToString());
				rk.Write("YMarginsSKV", marginsObject.YMarginsSKV.ToString());
				rk.Write("XMarginsPaperOdd", marginsObject.XMarginsPaperOdd.ToString());
				rk.Write("XMarginsPaperEven", marginsObject.XMarginsPaperEven.ToString());
				rk.Write("XMarginsSKVOdd",marginsObject.XMarginsSKVOdd.ToString());
				rk.Write("XMarginsSKVEven", marginsObject.XMarginsSKVEven.ToString());
			}
			
			public  static MarginsObject GetMargins()
			{
				MarginsObject marginsObj = new MarginsObject();
				ModifyRegistry rk = GetRegistry();
				marginsObj.YMarginsPaper = double.Parse(rk.Read("YMarginsPaper"));
				marginsObj.YMarginsSKV = double.Parse(rk.Read("YMarginsSKV"));
				marginsObj.XMarginsPaperOdd = double.Parse(rk.Read("XMarginsPaperOdd"));
				marginsObj.XMarginsPaperEven = double.Parse(rk.Read("XMarginsPaperEven"));
				marginsObj.XMarginsSKVOdd = double.Parse(rk.Read("XMarginsSKVOdd"));
				marginsObj.XMarginsSKVEven = double.Parse(rk.Read("XMarginsSKVEven"));
				return marginsObj;
			}
			
			/// <summary>
			/// Zero and even numbers count as even. Any other number counts as odd, including
			/// negative odd numbers, because -1 % 2 is -1. The registry is re-read on every call.
			/// For example, page 3 with isSKV true gives X = XMarginsSKVOdd and Y = YMarginsSKV.
			/// </summary>
			public static Point GetMargins(int pageNumber, bool isSKV )
			{
				bool isOdd = (pageNumber%2 ==0) ? false : true;
				MarginsObject marginsObj =  GetMargins();
				Point point = new Point(0,0);
				if(isSKV)
				{
                    point.Y = marginsObj.YMarginsSKV;
					if(isOdd)
					{
						point.X = marginsObj.XMarginsSKVOdd;
					}
					else
					{
                        point.X = marginsObj.XMarginsSKVEven;
					}
				}
				else
				{
                    point.Y = marginsObj.YMarginsPaper;
					if(isOdd)
					{
                        point.X = marginsObj.XMarginsPaperOdd;
					}
					else
					{
                        point.X = marginsObj.XMarginsPaperEven;
					}
				}
				
				return point;
			}
			
			/// <summary>
			/// Holds boolean print options stored as "True" or "False" text. Skriv_ut_pa_A3 decides
			/// whether the A3 rearrangement runs in both ApplySettings methods.
			/// </summary>
			public class MinorVariablesObject
			{
				public bool Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn;
				public bool Skriv_ut_pa_A3;
				public bool Anvand_skrivarens_installningar;
				public bool Manual_duplex;
				public bool KombineraSetDuplex;
				public bool ForenkladUtskrift;
	

				public MinorVariablesObject()
				{}
				public MinorVariablesObject(
					bool _Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn,
					bool _Skriv_ut_pa_A3,
					bool _Anvand_skrivarens_installningar,
					bool _Manual_duplex,
					bool _KombineraSetDuplex,
					bool _ForenkladUtskrift)
				{
					Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn = _Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn;
					Skriv_ut_pa_A3 =  _Skriv_ut_pa_A3;
					Anvand_skrivarens_installningar = _Anvand_skrivarens_installningar;
					Manual_duplex = _Manual_duplex;
					KombineraSetDuplex = _KombineraSetDuplex;
					ForenkladUtskrift = _ForenkladUtskrift;
				}
			}
			
			
			public  static void SetMinorVariables(MinorVariablesObject minorVariablesObject)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn", minorVariablesObject.Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn.ToString());
				rk.Write("Skriv_ut_pa_A3",minorVariablesObject.Skriv_ut_pa_A3.ToString());
				rk.Write("Anvand_skrivarens_installningar",minorVariablesObject.Anvand_skrivarens_installningar.ToString());
				rk.Write("Manual_duplex", minorVariablesObject.Manual_duplex.ToString());
				rk.Write("KombineraSetDuplex", minorVariablesObject.KombineraSetDuplex.ToString());
				rk.Write("ForenkladUtskrift",minorVariablesObject.ForenkladUtskrift.ToString());
			}
			
			/// <summary>
			/// bool.Parse accepts "True" or "False" in any letter case and throws on anything else,
			/// so every key must already hold such text.
			/// </summary>
			public  static MinorVariablesObject GetMinorVariables()
			{
				MinorVariablesObject minorVariablesObj = new MinorVariablesObject();
				ModifyRegistry rk = GetRegistry();
				minorVariablesObj.Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn = bool.Parse(rk.Read("Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn"));
				minorVariablesObj.Skriv_ut_pa_A3 = bool.Parse(rk.Read("Skriv_ut_pa_A3"));
				minorVariablesObj.Anvand_skrivarens_installningar = bool.Parse(rk.Read("Anvand_skrivarens_installningar"));
				minorVariablesObj.Manual_duplex = bool.Parse(rk.Read("Manual_duplex"));
				minorVariablesObj.KombineraSetDuplex = bool.Parse(rk.Read("KombineraSetDuplex"));
				minorVariablesObj.ForenkladUtskrift = bool.Parse(rk.Read("ForenkladUtskrift"));
				return minorVariablesObj;
			}
			
			/// <summary>
			/// Holds separate orientation, duplex and tray settings for A4 and A3. A3_Duplex
			/// decides whether ApplySettings_MinorVariables turns the canvases of the second A3
			/// page by 270 degrees.
			/// </summary>
			public class PageDetailsObject
			{
				public enum Orientering	{Staende, Liggande};
				public enum Duplex	{Enkelsidig, Dubbelsidig_pa_langsida, Dubbelsidig_pa_kortsida};
				public enum Fack	{Fack_1, Fack_2, Kombifack, Manuell};
				public Orientering A4_Orientering;
				public Duplex A4_Duplex;
				public int A4_Fack;
				public Orientering A3_Orientering;
				public Duplex A3_Duplex;
				public int A3_Fack;
				
				
				public PageDetailsObject()
				{}
				/// <summary>
				/// Casts the integers to the enums without any range check, so out-of-range numbers
				/// are kept as undefined enum values.
				/// </summary>
				public PageDetailsObject(int _A4_Orientering, 
				                         int _A4_Duplex,
				                         int _A4_Fack,
				                         int _A3_Orientering, 
				                         int _A3_Duplex, 
				                         int _A3_Fack)
				{
					A4_Orientering = (Orientering)_A4_Orientering;
					A4_Duplex = (Duplex)_A4_Duplex;
					A4_Fack = _A4_Fack;
					A3_Orientering = (Orientering)_A3_Orientering;
					A3_Duplex = (Duplex)_A3_Duplex;
					A3_Fack = _A3_Fack;
				}
			}
			
			
			public  static void SetPageDetails(PageDetailsObject pageDetailsObject)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("A4_Orientering", ((int)pageDetailsObject.A4_Orientering).ToString());
				rk.Write("A4_Duplex",((int)pageDetailsObject.A4_Duplex).ToString());
				rk.Write("A4_Fack",pageDetailsObject.A4_Fack.ToString());
				rk.Write("A3_Orientering", ((int)pageDetailsObject.A3_Orientering).ToString());
				rk.Write("A3_Duplex",((int)pageDetailsObject.A3_Duplex).ToString());
				rk.Write("A3_Fack",pageDetailsObject.A3_Fack.ToString());
			}
			
			/// <summary>
			/// ApplySettings_MinorVariables calls this once for each of source pages 2 and 3, so
			/// the registry is read again each time.
			/// </summary>
			public  static PageDetailsObject GetPageDetails()
			{
				PageDetailsObject pageDetailsObj = new PageDetailsObject();
				ModifyRegistry rk = GetRegistry();
				pageDetailsObj.A4_Orientering = 
					(PageDetailsObject.Orientering)int.Parse(rk.Read("A4_Orientering"));
				pageDetailsObj.A4_Duplex = 
					(PageDetailsObject.Duplex)int.Parse(rk.Read("A4_Duplex"));
				pageDetailsObj.A4_Fack = 
					int.Parse(rk.Read("A4_Fack"));
				
				pageDetailsObj.A3_Orientering = 
					(PageDetailsObject.Orientering)int.Parse(rk.Read("A3_Orientering"));
				pageDetailsObj.A3_Duplex = 
					(PageDetailsObject.Duplex)int.Parse(rk.Read("A3_Duplex"));
				pageDetailsObj.A3_Fack = 
					int.Parse(rk.Read("A3_Fack"));
				return pageDetailsObj;
			}
			
			/// <summary>
			/// Holds font options as bold and italic flags plus an integer text size.
			/// </summary>
			public class  TeckenSnittObject
			{
				public bool isFetStil;
				public bool isKursiv;
				public int textSize;
				
				
				public TeckenSnittObject()
				{}
				public TeckenSnittObject(
					bool _isFetStil,
					bool _isKursiv,
					int _textSize)
				{
					isFetStil = _isFetStil;
					isKursiv = _isKursiv;
					textSize = _textSize;
				}
			}
			
			
			public  static void SetTeckenSnittVariables(TeckenSnittObject teckensnittVariablesObject)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("_fetstil", teckensnittVariablesObject.isFetStil.ToString());
				rk.Write("_kursiv", teckensnittVariablesObject.isKursiv.ToString());
				rk.Write("_textstorlek", teckensnittVariablesObject.textSize.ToString());
			}
			
			/// <summary>
			/// The size must be stored as integer text, or int.Parse throws.
			/// </summary>
			public  static TeckenSnittObject GetTeckenSnittVariables()
			{
				TeckenSnittObject teckensnittVariablesObj = new TeckenSnittObject();
				ModifyRegistry rk = GetRegistry();
				teckensnittVariablesObj.isFetStil = bool.Parse(rk.Read("_fetstil"));
				teckensnittVariablesObj.isKursiv = bool.Parse(rk.Read("_kursiv"));
				teckensnittVariablesObj.textSize = int.Parse(rk.Read("_textstorlek"));
				return teckensnittVariablesObj;
			}
			
			
			/// <summary>
			/// Holds footer settings: an alignment, display flags, a logo path and three text
			/// lines.
			/// </summary>
			public class  FootNoteVariables
			{
				public enum TextAlignment{Ingen, CenterStall, Vansterstall, Hogerstall};
				public TextAlignment alignment;
				public bool showVersion;
				public bool showDate;
				public bool showClock;
				public bool showPageNr;
				public bool showLogotyp;
				public bool skatteberakning;
				public bool foljebrev;
				public string logoPath;
				public string text1;
				public string text2;
				public string text3;
				
				
				public FootNoteVariables()
				{}
				public FootNoteVariables(
					TextAlignment _alignment,
					bool _showVersion,
					bool _showDate,
					bool _showClock,
					bool _showPageNr,
					bool _showLogotyp,
					bool _skatteberakning,
					bool _foljebrev,
					string _logoPath,
					string _text1,
					string _text2,
					string _text3)
				{
					alignment = _alignment;
					showVersion = _showVersion;
					showDate = _showDate;
					showClock = _showClock;
					showPageNr = _showPageNr;
					showLogotyp = _showLogotyp;
					skatteberakning = _skatteberakning;
					foljebrev = _foljebrev;
					logoPath = _logoPath;
					text1 = _text1;
					text2 = _text2;
					text3 = _text3;
				}
			}
			
			
			/// <summary>
			/// The alignment is stored as its integer value, while the logo path and texts are
			/// written as they are, with no conversion.
			/// </summary>
			public  static void SetFootNoteVariables(FootNoteVariables footNoteVariables)
			{
				ModifyRegistry rk = GetRegistry();
				rk.Write("alignment", ((int)footNoteVariables.alignment).ToString());
				rk.Write("showVersion", footNoteVariables.showVersion.ToString());
				rk.Write("showDate", footNoteVariables.showDate.ToString());
				rk.Write("showClock", footNoteVariables.showClock.ToString());
				rk.Write("showPageNr", footNoteVariables.showPageNr.ToString());
				rk.Write("showLogotyp", footNoteVariables.showLogotyp.ToString());
				rk.Write("skatteberakning", footNoteVariables.skatteberakning.ToString());
				rk.Write("foljebrev", footNoteVariables.foljebrev.ToString());
				rk.Write("logoPath", footNoteVariables.logoPath);
				rk.Write("footNotetext1", footNoteVariables.text1);
				rk.Write("footNotetext2", footNoteVariables.text2);
				rk.Write("footNotetext3", footNoteVariables.text3);
				
			}
			
			/// <summary>
			/// The logo path and the three texts are returned exactly as Read gives them. Only the
			/// alignment and the flags are parsed, so only those can throw.
			/// </summary>
			public  static FootNoteVariables GetFootNoteVariables()
			{
				FootNoteVariables footNoteVariables = new FootNoteVariables();
				ModifyRegistry rk = GetRegistry();
				footNoteVariables.alignment = (FootNoteVariables.TextAlignment)int.Parse(rk.Read("alignment"));
				footNoteVariables.showVersion =bool.Parse(rk.Read("showVersion"));
				footNoteVariables.showDate = bool.Parse(rk.Read("showDate"));
				footNoteVariables.showClock = bool.Parse(rk.Read("showClock"));
				footNoteVariables.showPageNr = bool.Parse(rk.Read("showPageNr"));
				footNoteVariables.showLogotyp = bool.Parse(rk.Read("showLogotyp"));
				footNoteVariables.skatteberakning = bool.Parse(rk.Read("skatteberakning"));
				footNoteVariables.foljebrev = bool.Parse(rk.Read("foljebrev"));
				footNoteVariables.logoPath = rk.Read("logoPath");
				footNoteVariables.text1 = rk.Read("footNotetext1");
				footNoteVariables.text2 = rk.Read("footNotetext2");
				footNoteVariables.text3 = rk.Read("footNotetext3");
				
				
				return footNoteVariables;
			}
			
		}
		
		public partial class CCrossOverLineUIElementManager
		{
			/// <summary>
			/// Both focus handlers read these static fields, which are shared by all callers.
			/// Nothing in this class's methods assigns them, so they hold whatever form, root and
			/// page were last stored there.
			/// </summary>
			private static MainForm lastFormUsed;
			private static object lastRootUsed;
			private static CoreFormModel.Page lastpageUsed;

			/// <summary>
			/// Builds a new list of control number pairs on each call, so callers can clear or
			/// change it freely. The first entry of each pair is matched against the text box, and
			/// the second entry is the field that may be reset.
			/// </summary>
			public static List<long[]> GetList()
			{
				List<long[]> listOfTuples = new List<long[]>();

				listOfTuples.Add(new long[]{102000010, 102000011});
				listOfTuples.Add(new long[]{102000012, 102000013});

				listOfTuples.Add(new long[]{102000020, 102000021});
				listOfTuples.Add(new long[]{102000022, 102000023});
				listOfTuples.Add(new long[]{102000024, 102000025});
				listOfTuples.Add(new long[]{102000027, 102000028});

				listOfTuples.Add(new long[]{102000032, 102000033});
				listOfTuples.Add(new long[]{102000030, 102000031});

				listOfTuples.Add(new long[]{102000040, 102000041});
				listOfTuples.Add(new long[]{102000042, 102000043});
				listOfTuples.Add(new long[]{102000047, 102000048});
				listOfTuples.Add(new long[]{102000050, 102000051});
				listOfTuples.Add(new long[]{102000057, 102000058});
				listOfTuples.Add(new long[]{102000064, 102000065});
				listOfTuples.Add(new long[]{102000061, 102000062});
				listOfTuples.Add(new long[]{102000091, 102000063});

				// A pair given 0 as its second entry gets the first entry plus one. For example,
				// {102000070, 0} would become {102000070, 102000071}.
				for(int i = 0; i<listOfTuples.Count;i++)
				{
				    if(listOfTuples[i][1] == 0)
				    {
				        listOfTuples[i][1] = listOfTuples[i][0] + 1;
				    }
				}
				
				return listOfTuples;
			}

			/// <summary>
			/// Returns an empty string when the page has no field with that control number.
			/// AddLineElement treats that empty string as "no value".
			/// </summary>
			private static string GetText(long controlNo, CoreFormModel.Page page)
			{
				Field field = page.GetField(controlNo);
				
				if(field != null)
				{					
					return field.GetCurrent().Text;
				}

				return "";
			}
			/// <summary>
			/// Empties the field's current value and text. If there is an active form, it rebuilds
			/// a template form from the first page number and MultNo of that form's model, and
			/// calls SumAll when the template is either worksheet type.
			/// </summary>
			private static void Reset(long controlNo, CoreFormModel.Page page)
			{
				Field field = page.GetField(controlNo);
				
				if(field != null)
				{	
					field.GetCurrent().Value = null;
					field.GetCurrent().Text = "";

						if(WinSkattMain.Instance.ActiveForm != null)
						{
							var form = WinSkattMain.Instance.FormModel.GetForm(WinSkattMain.Instance.ActiveForm.FormNo, 
						                                                   WinSkattMain.Instance.ActiveForm.MultNo);
							if(form != null)
							{
								var form2 = WinSkattMain.Instance.CreateTemplateForm((form.PageList[0] as CoreFormModel.Page).PageNo,
						                                                   form.MultNo);
								if(form2 is WinSkattFormWorksheet)
								{
									(form2 as WinSkattFormWorksheet).SumAll();
								}
								else if(form2 is WinSkattGeneralFormWorksheet)
								{
									(form2 as WinSkattGeneralFormWorksheet).SumAll();
								}
							}
						}						
				}
			}

			/// <summary>
			/// Only acts on an exact TextBox with a non-empty name. The control number comes from
			/// the name split on '_'. A pair applies only when its first entry equals that number
			/// and both fields hold text. Equal numbers reset the second field and the scan goes
			/// on, while unequal numbers return true at once. For example, "100" and "100" clear
			/// the second field, and "100" and "90" return true.
			/// </summary>
			private static bool AddLineElement(object obj, CoreFormModel.Page page)
			{
				if(obj != null && obj.GetType() == typeof(TextBox))
				{
					TextBox textBox = obj as TextBox;
					
					if(textBox.Name == "")
					{
						return false;
					}
					List<long[]> l = GetList();
					long controlNo = WinSkattMain.Instance.AnyForm.GetControlNo(textBox.Name.Split('_'));
					for(int i = 0;i < l.Count; i++)
					{
						string primary = GetText(l[i][0], page);
						string secondary = GetText(l[i][1], page);
						
						if(l[i][0] == controlNo && primary != "" && secondary != "")
						{
							double pr = 0;
							double sec = 0;
							
							// Text that doesn't parse becomes 0, so two non-numeric texts compare
							// as equal and lead to a reset.
							double.TryParse(primary, out pr);
							double.TryParse(secondary, out sec);
							
							if(pr == sec)
							{
								Reset(l[i][1], page);
							}
							else
							{
								l.Clear();
								return true;
							}
						}
					}
					
					l.Clear();
				}
				
				return false;
			}

			/// <summary>
			/// For an exact TextBox it returns a TextBlock showing the field's current text, with
			/// the font and alignment copied from the box. It returns null for any other type, and
			/// a null template throws at GetType.
			/// </summary>
			public static object GetTemporaryElement(object template, CoreFormModel.Page page)
			{
				if(template.GetType() == typeof(TextBox))
				{
					TextBox originalTextBox = template as TextBox;
					TextBlock textBlock = new TextBlock();
					
					long controlNo = WinSkattMain.Instance.AnyForm.GetControlNo((template as FrameworkElement).Name.Split('_'));
					
						textBlock.Text =GetText(controlNo, page);
					
					
					textBlock.FontSize = originalTextBox.FontSize;
					textBlock.FontStretch = originalTextBox.FontStretch;
					textBlock.FontFamily = originalTextBox.FontFamily;
					textBlock.FontStyle = originalTextBox.FontStyle;
					textBlock.FontWeight = originalTextBox.FontWeight;
					textBlock.TextAlignment = originalTextBox.TextAlignment;
					textBlock.HorizontalAlignment = originalTextBox.HorizontalAlignment;
					textBlock.VerticalAlignment = originalTextBox.VerticalAlignment;
					
					return textBlock;
				}
				
				return null;
			}
				
			
			/// <summary>
			/// The sender must be a TextBox. When the stored root is a Canvas that can resolve the
			/// box's name, the name plus "_TemporaryLine" is passed to Clear.
			/// </summary>
			public static void Element_GotFocus(object sender, System.EventArgs e)
			{
					TextBox textBox = sender as TextBox;
					var root = lastRootUsed;

					if(root is Canvas  && (root as Canvas).FindName(textBox.Name) != null)
					{
						Clear(root, textBox.Name + "_TemporaryLine");
					}
			}

			/// <summary>
			/// Under the same TextBox and root check as Element_GotFocus, it calls Setup again with
			/// the stored form, root and page and with false as the last argument.
			/// </summary>
			public static void Element_LostFocus(object sender, System.EventArgs e)
			{
					TextBox textBox = sender as TextBox;
					var root = lastRootUsed;
					if(root is Canvas  && (root as Canvas).FindName(textBox.Name) != null)
					{
						Setup(lastFormUsed, lastRootUsed, lastpageUsed, false);
					}
			}
		}
	}
}
