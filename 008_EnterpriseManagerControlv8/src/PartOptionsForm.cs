/*
 * Drives the option-selection form for one part. DisplayOptions reads the price and the current
 * option group from theApplication's catalogs, fills the available-options grid, and then either
 * waits for the user or selects an option itself through availableOptiondataGridView_DoubleClick.
 * Groups of more than 100 options are paged: the first 100 rows are shown and the rest are queued
 * in m_pendingAvailablePartOptions. Above 1000 options a watermark image is used instead of
 * loading swatches. When a group has no options, the part is marked complete and passed to
 * ProcessHaworthDynamicPricing and ProcessAcceptButton; the other helpers resolve swatch images,
 * split multigraphic drawing lists and show a selected option's swatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using NLog;
using System.Windows.Forms;
using System.Drawing;

using Mitavan.Lib;
using Mitavan.Lib.UI;
using System.Diagnostics;
using HaworthDynamicPricingTool;

namespace EnterpriseManagerControl.v8
{
	public partial class PartOptionsForm : DefaultForm
	{
		/// <summary>
		/// Maps a swatch image name to its ImageData for the current options;
		/// CreateAvailableOptionGridRow adds only the first entry seen for each name, and later
		/// options with the same name reuse it.
		/// </summary>
		public Dictionary<string, ImageData> availableSwatchCollection;

		/// <summary>
		/// Most rows the available grid gets at once for one group; options past this index go to
		/// m_pendingAvailablePartOptions instead of the grid.
		/// </summary>
		private const int AvailableOptionsPageSize = 100;
		/// <summary>
		/// When a group has more options than this, rows get the watermark image and GetSwatchFor
		/// is never called for them.
		/// </summary>
		private const int SwatchPreloadThreshold = 1000;

		#region constructors

		#endregion

		#region properties

		/// <summary>
		/// Gates ProcessHaworthDynamicPricing: while false, that method returns at once and leaves
		/// the price untouched.
		/// </summary>
		public bool processingHaworth { get; set; }
		/// <summary>
		/// Read only in the zero-option branch of DisplayOptions, where it and OptionsComplete == 1
		/// together accept the part without further checks.
		/// </summary>
		public bool OptionsProvided { get; set; }

		#endregion

		#region buttons

		/// <summary>
		/// in_availPartOptions is used only when processingFenvalor is set; otherwise the options
		/// come from the catalog for theApplication.currentOptionGroup.
		/// </summary>
		private void DisplayOptions(List<PartOptions> in_availPartOptions = null)
		{
			try
			{
				// Display part info
				partNumberLabel.Text = theApplication.mfgInfo.PartInformation.Name;
				// Values come from the shared theApplication.mfgInfo, so the part must be loaded
				// there before this method runs.
				partDescriptionLabel.Text = theApplication.mfgInfo.PartInformation.Description;
				// The zone shown here is the same PriceZone passed to the price and option lookups
				// below.
				toolStripLabelZone.Text = string.Format("Zone: {0}", theApplication.mfgInfo.PartInformation.PriceZone.ToString());

				// Get list price information
				Global.logger.Info("Obtaining pricing information ...");
				// The catalog list price is stored back on the part before options are fetched,
				// because GetPartOptions below takes that ListPrice as an argument.
				double tempListPrice =
					theApplication.catalogs.GetPartPrice(
						theApplication.mfgInfo.PartInformation.ID,
						theApplication.mfgInfo.PartInformation.CatalogId,
						theApplication.mfgInfo.PartInformation.PriceZone);

				theApplication.mfgInfo.PartInformation.ListPrice = tempListPrice;
				basePricelabel.Text = string.Format("{0:N2}", theApplication.mfgInfo.PartInformation.ListPrice);

				// The subtotal joins the new list price with whatever text the upcharge label
				// currently holds.
				totalPriceLabel.Text = 
					Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);

				Global.logger.Info("Collecting option tables for: " + theApplication.mfgInfo.PartInformation.Name + ":" +
					theApplication.mfgInfo.CatalogInfo.ID.ToString());

				// Fenvalor parts keep the existing OriginalOptionGroupList; only catalog parts
				// reload it for the part and catalog.
				if (!processingFenvalor)
				{
					// Get part option table information
					theApplication.OriginalOptionGroupList =
						theApplication.catalogs.GetPartOptionTables(
						theApplication.mfgInfo.PartInformation.Name,
						theApplication.mfgInfo.CatalogInfo.ID);
				}

				// Image lists, paging state and the copied option list are cleared before rows are
				// added, so image indexes and pending options start fresh for this group.
				ResetImageList();
				ResetAvailableOptionsPagingState();
				m_currentAvailablePartOptions.Clear();

				optionPromptlabel.Text = "";
				optionPromptlabel.ForeColor = Color.Blue;
				optionCountLabel.Text = "";
				multiStdOptionsLabel.Visible = false;

				List<PartOptions> lstStdOptions = new List<PartOptions>();

				// All values in the Option Table for this part are now available in 
				// local option data structures.
				Global.logger.Info("Collecting part options for specific group ...");
				Cursor.Current = Cursors.WaitCursor;
				List<PartOptions> availPartOptions
				  = new List<PartOptions>();

        // For Fenvalor, a null or empty argument leaves availPartOptions empty, which leads to the
        // zero-option branch below; a non-empty list also sets the current group from its first
        // entry.
        if(processingFenvalor)
        {
          if(in_availPartOptions != null)
          {
            if(in_availPartOptions.Count > 0)
            {
              availPartOptions = in_availPartOptions;
              theApplication.currentOptionGroup = availPartOptions[0].OptionGroup;
            }
          }
        }
        else
  			  availPartOptions = theApplication.catalogs.GetPartOptions(
            theApplication.currentOptionGroup,
            theApplication.mfgInfo.CatalogInfo.ID,
            theApplication.mfgInfo.PartInformation.PriceZone,
            theApplication.mfgInfo.PartInformation.ListPrice);

				// On success the cursor is restored here; the catch block restores it on failure.
				Cursor.Current = Cursors.Default;

				Global.logger.Info("Processing available options ...");
				// A null result skips both branches below, so neither the zero-option completion
				// nor the grid resize and refresh runs.
				if (availPartOptions != null)
				{
					if (availPartOptions.Count >= 1)
					{
						OptionGroupCollection OptGroupLst = new OptionGroupCollection();
						string groupPromptString = "";

            // The prompt comes from the Fenvalor options themselves or from the catalog, and every
            // option in the group is given the same prompt in the loop.
            if(processingFenvalor)
  						groupPromptString = GetFenvalorOptionPrompt(availPartOptions);
            else
  						groupPromptString = theApplication.catalogs.GetOptionPrompt(
                theApplication.mfgInfo.CatalogInfo.ID,
                theApplication.currentOptionGroup);
						optionPromptlabel.Text = groupPromptString;

						if (System.Diagnostics.Debugger.IsAttached)
						{
							// The option count is shown only while a debugger is attached.
							optionCountLabel.Text = availPartOptions.Count.ToString();
						}

						m_currentAvailablePartOptions = new List<PartOptions>(availPartOptions);

						// Example: 250 options turn paging on; the loop puts rows 0–99 in the grid
						// and queues the other 150.
						if (availPartOptions.Count > AvailableOptionsPageSize)
						{
							m_useAvailableOptionsPaging = true;
						}

						int ctr = 0;
						// OptGroupLst collects every option of the group, including ones not shown
						// because of paging, and is added to m_availableOptionCollection after the
						// loop.
						OptGroupLst.GroupNumber = theApplication.currentOptionGroup;
						OptGroupLst.GroupPrompt = theApplication.mfgInfo.Code;
						OptGroupLst.Prompt = groupPromptString;
						if (processingFenvalor)
						{
							skipButton.Enabled = false;  // No skipping for Fenvalor parts since required!
						}
						else
						{
							skipButton.Enabled = true;    // Enable just in case it was disabled.
						}
						bool acceptStandardOptions = false;

						List<DataGridViewRow> StandardMatches = new List<DataGridViewRow>();

						if (Properties.Settings.Default.StandardOptioning &&
							!ProcessingSingleOption && !BackingUp)
						{
							// Standard-option lookup runs once per group, before the loop, so each
							// option below is matched against the same list.
							lstStdOptions = LookupOptionInStandardOptionTable(mfgInfo, availPartOptions);
						}

						bool skipSwatchPreload = availPartOptions.Count > SwatchPreloadThreshold;

						// The pending queue and its read index are reset only when paging is on;
						// with paging off the pending list is left as it is.
						if (m_useAvailableOptionsPaging)
						{
							m_nextPendingAvailableOptionIndex = 0;
							m_pendingAvailablePartOptions.Clear();
						}

						foreach (var SelectedOption in availPartOptions)
						{
							// Indicate the option group being processed.
							PartOptions theOption = SelectedOption;
							DataGridViewRow cachedGridRow = null;
							theOption.Prompt = groupPromptString;

							OptGroupLst.OptionList.Add(theOption);
							// With exactly one option and no backup in progress, nothing is added
							// to the grid; the option is chosen directly through the double-click
							// handler.
							bool singleOptionAutoProcess = availPartOptions.Count == 1 && !this.BackingUp;
							// ctr counts every option visited, so with paging only the first
							// AvailableOptionsPageSize options become grid rows.
							bool addToUi = !singleOptionAutoProcess &&
								(!m_useAvailableOptionsPaging || ctr < AvailableOptionsPageSize);

							// Display the images in the DataGridView.

							if (addToUi)
							{
								cachedGridRow = CreateAvailableOptionGridRow(theOption, skipSwatchPreload);
								this.availableOptiondataGridView.Rows.Add(cachedGridRow);
							}
							else if (!singleOptionAutoProcess && m_useAvailableOptionsPaging)
							{
								m_pendingAvailablePartOptions.Add(theOption);
							}

							if (singleOptionAutoProcess)  // only one option so go ahead and process it.
							{
								availableOptiondataGridView_DoubleClick(theOption, null);
							}

							// Process auto option when a previously selected option matches.
							if (theApplication.AutoOption == true && !ProcessingSingleOption && !BackingUp && availPartOptions.Count > 1)
							{
								if(FindSelectedMatchingOption(theOption) == true)
								{
									Global.logger.Info("Auto option selection: " + theOption.Code + " : " + theOption.Description);
									availableOptiondataGridView_DoubleClick(theOption, null);
									ResetAvailableOptionsPagingState();
									// Clearing the list and breaking right away keep the
									// enumeration from continuing over a changed list. The empty
									// list also makes the single standard-match check below fail,
									// so that path does not process a second option.
									availPartOptions.Clear();
									break;
								}
							}

							// Checking if need to match against option table.
							if (Properties.Settings.Default.StandardOptioning &&
								!ProcessingSingleOption && !BackingUp) //auto optioning in place.
							{
								Global.logger.Info("Checking against standard options table. " +
									theOption.Code + " : " + theOption.Description);
								// A match needs Code and Description together, compared as one
								// joined string; for example "A1" with "Blue" matches only an
								// entry whose joined value is "A1Blue".
								PartOptions foundOption = lstStdOptions.Find(item => (item.Code + item.Description) ==
								  (theOption.Code + theOption.Description));

								if (foundOption != null)
								{
									// this option is in the standard options so add to temp grid.
									Global.logger.Info("Adding standard option match to list:  " + theOption.Code +
									  ":" + theOption.Description);
									if (cachedGridRow == null)
									{
										// A row is built even for options that were queued or
										// auto-processed, so standard matches beyond the first
										// page can still be shown.
										cachedGridRow = CreateAvailableOptionGridRow(theOption, skipSwatchPreload);
									}
									StandardMatches.Add(cachedGridRow);
								}
							} // end checking standard options.
							ctr++;
						} // end foreach
						if (Properties.Settings.Default.StandardOptioning &&
						!ProcessingSingleOption && !BackingUp) //auto optioning in place.
						{
							// One standard match among several options is treated as the answer:
							// it becomes the only grid row and is processed as if double-clicked.
							if (StandardMatches.Count == 1 && availPartOptions.Count > 1)
							{ // this was the exact match so process it and replace in the grid.
								Global.logger.Info("One option match for standard options so processing that match.");
								ResetAvailableOptionsPagingState();
								// The grid is cleared before re-adding because a matched row may
								// already be in it, and a DataGridViewRow that belongs to a grid
								// cannot be added again.
								availableOptiondataGridView.Rows.Clear();
								availableOptiondataGridView.Rows.Add(StandardMatches[0]);
								// Process option
								availableOptiondataGridView_DoubleClick(StandardMatches[0].Tag, null);
								availPartOptions.Clear();
								acceptStandardOptions = true;
							}
							if (StandardMatches.Count > 1)
							{
								Global.logger.Info("More than one standard option match so adding to selection list. ");
								ResetAvailableOptionsPagingState();
								// Add the matches to the clear grid.
								availableOptiondataGridView.Rows.Clear();
								// Several matches replace the whole grid, paged rows included, so
								// the user picks only among standard options.
								for (int indx = 0; indx < StandardMatches.Count; indx++)
								{
									availableOptiondataGridView.Rows.Add(StandardMatches[indx]);
								}
								multiStdOptionsLabel.Visible = true; // Indicate to user that options are displayed that match from the standard options table.
							}
						}  //end for standard option matching and analysis.

						if (Properties.Settings.Default.StandardOptioning &&
							acceptStandardOptions == false)
						{
							// With standard optioning on, no single match accepted and the part
							// not yet complete, the form is restored, made visible and repainted
							// so the user can choose.
							if (mfgInfo.PartInformation.OptionsComplete == 0)
							{
								// force to the original location.
								this.StartPosition = FormStartPosition.Manual;  // Allows for form location change.
								this.WindowState = FormWindowState.Normal;
								this.Opacity = 100;
								this.Visible = true;
								this.Show();
								this.Refresh();
							}
						}

						m_availableOptionCollection.GroupCollection.Add(OptGroupLst);
						// The swatch preview is updated only when at least one row is in the grid.
						if (availableOptiondataGridView.Rows.Count > 0)
						{
							ProcessSwatchForSelectedRow();
						}
					}
					else
					{
						// Auto accept part options when the only possible choice is to skip.
						if (OptionsProvided && theApplication.mfgInfo.PartInformation.OptionsComplete == 1)
						{
							// These branches are tried in order, and only the first that applies
							// runs. Each one ends by accepting the part through
							// ProcessAcceptButton.
							OptioningComplete();
							ProcessHaworthDynamicPricing(ref theApplication.mfgInfo);
							ProcessAcceptButton();
						}
						// base part types can have zero option groups and be complete (when no other part options are provided)
						else if (theApplication.OptionGroupsToProcess.Count == 0 &&
								 theApplication.currentOptionGroup == "XXXXXXXXXX")
						{
							// "XXXXXXXXXX" is compared as it stands: with no groups left to
							// process and this group value, a base part with no options is marked
							// complete.
							theApplication.mfgInfo.PartInformation.OptionsComplete = 1;
							OptioningComplete();
							ProcessHaworthDynamicPricing(ref theApplication.mfgInfo);
							ProcessAcceptButton();
						}
						else if(this.processingFenvalor)
						{
							// The Fenvalor branch is the only one that does not call
							// ProcessHaworthDynamicPricing.
							theApplication.mfgInfo.PartInformation.OptionsComplete = 1;
							OptioningComplete();
							ProcessAcceptButton();
						}
						else if (this.processingHaworth)
						{
							theApplication.mfgInfo.PartInformation.OptionsComplete = 1;
							OptioningComplete();
							ProcessHaworthDynamicPricing(ref theApplication.mfgInfo);
							ProcessAcceptButton();
						}
						else
						{
							// In the fallback branch the part is still marked complete, and back,
							// redo and skip are disabled, since there is nothing left to change.
							optionPromptlabel.Text = "No option groups available for this part. ";
							optionPromptlabel.ForeColor = Color.Blue;
							optionCountLabel.Text = "";

							theApplication.mfgInfo.PartInformation.OptionsComplete = 1;
							backupbutton.Enabled = false;
							redoButton.Enabled = false;
							skipButton.Enabled = false;
							Global.logger.Info(optionPromptlabel.Text +
								theApplication.mfgInfo.PartInformation.Name);
							// ProcessHaworthDynamicPricing returns at once unless
							// processingHaworth is set, so for other parts this call changes no
							// price.
							ProcessHaworthDynamicPricing(ref theApplication.mfgInfo);
							ProcessAcceptButton();
						}

					}
					// With paging on, rows and columns are not auto-sized; the grid is only
					// refreshed.
					if (!m_useAvailableOptionsPaging)
					{
						availableOptiondataGridView.AutoResizeRows();
						availableOptiondataGridView.AutoResizeColumns();
					}
					availableOptiondataGridView.Refresh();
				} // end (availPartOptions != null)
			}
			catch (SystemException ex)
			{
				// Only SystemException is caught here; the error is logged, the cursor is reset,
				// and the grid keeps whatever rows were added before the failure.
				Global.logger.Error("Problem with processing options: " + ex.ToString());
				Cursor.Current = Cursors.Default;
			}
		} // end DisplayOptions()

		// only replaces pricing information. None else.
		public void ProcessHaworthDynamicPricing(ref ManufactureInformation in_mfgInformation)
		{
			// The finally block resets the cursor on every exit, including the early returns
			// below.
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				if (!this.processingHaworth)
				{
					return; //not processing Haworth so just return.
				}
        // The connectivity check runs before any request is built; if it fails, the list price
        // stays as it was and only the error is recorded on the ref argument and shown in red.
        HaworthDynamicPricing haworthDynamicPricingTool = new HaworthDynamicPricing();
				Global.logger.Info("Checking connectivity to Haworth pricing service ... ");
				var result = ConnectDiagnostics.TestConnection(haworthDynamicPricingTool.GetHaworthPricingURL());

				if (!result.IsReachable || !result.IsFullyUsable)
				{
					var err = $"Haworth pricing service issue: Status: {result.Status} Message: {result.Message}";
					Global.logger.Error(err);
					in_mfgInformation.ErrorInformation = new ErrorInformation("", "");
					in_mfgInformation.ErrorInformation.Code = result.Status.ToString();
					in_mfgInformation.ErrorInformation.Message = err;
					optionPromptlabel.Text = err;
					optionPromptlabel.ForeColor = Color.Red;
					optionPromptlabel.Refresh();
					Global.logger.Warn("Exiting Haworth dynamic pricing processing because of connectivity issues with Haworth pricing service.");
					Global.logger.Info(err);
					return;   // No connectivity so exit processing.
				}

				Global.logger.Info("Processing Haworth dynamic pricing for part: " + in_mfgInformation.PartInformation.Name);
				// The request holds the part number, description, the codes of every row in the
				// selected-options grid, the price zone and USD. It is wrapped as one record with
				// key 0.
				HaworthDataInformation dp = new HaworthDataInformation();
				dp.PartNumber = in_mfgInformation.PartInformation.Name;
				dp.PartDescription = in_mfgInformation.PartInformation.Description;
				dp.PartOptions = new List<string>();
				// Each selected row's Tag must be a PartOptions, because the cast fails on any
				// other object and control goes to the catch.
				foreach (DataGridViewRow row in selectedOptiondataGridView.Rows)
				{
					var item = (PartOptions)row.Tag;
					dp.PartOptions.Add(item.Code);
				}

				dp.PriceZone = in_mfgInformation.PartInformation.PriceZone;
				dp.Currency = "USD";
				var messages = new List<string>();
				var extractDate = DateTime.Now;
				var records = new List<KeyValuePair<long, HaworthDataInformation>>();
				var reference = new KeyValuePair<long, HaworthDataInformation>(0, dp);
				records.Add(reference);
				var partListing = haworthDynamicPricingTool.GenerateFullySpecifiedPartListing(records);
				// The pricing request time comes from the local clock read just before the records
				// are built.
				string pricingDateTime = extractDate.ToString("yyyy-MM-ddThh:mm:ss");
				var pricingData = haworthDynamicPricingTool.ProcessPricingData(partListing, pricingDateTime);

				if (pricingData.Count == 0 || pricingData == null)
				{
					Global.logger.Warn("No pricing information returned from Haworth server for part: " + in_mfgInformation.PartInformation.Name);
					return;
				}

				// Only the first pricing record is used. Its list price is applied even when
				// MessageType is "Error"; in that case the error code and message are also stored
				// on the part.
				double listPrice = pricingData[0].ListPrice;
				in_mfgInformation.PartInformation.ListPrice = listPrice;
				if (pricingData[0].MessageType == "Error")
				{
					in_mfgInformation.ErrorInformation = new ErrorInformation("", "");
					in_mfgInformation.ErrorInformation.Code = pricingData[0].MessageType;
					in_mfgInformation.ErrorInformation.Message = pricingData[0].Message;
				}
				// go ahead and update the information on the form.
				basePricelabel.Text = string.Format("{0:N2}", in_mfgInformation.PartInformation.ListPrice);
				// need to zero out updharges due to HaworthPricingServices.
				upchargelabel.Text = "0.00";
				totalPriceLabel.Text =
					Utilities.GetSubTotal(in_mfgInformation.PartInformation.ListPrice.ToString(), upchargelabel.Text);
				// Column 4 of each selected row is set to 0.00, in line with the upcharge label
				// zeroed above, so the service price stands alone.
				for (int ctr = selectedOptiondataGridView.Rows.Count - 1; ctr >= 0; ctr--)
				{
					selectedOptiondataGridView.Rows[ctr].Cells[4].Value = string.Format("{0:N2}", 0.00);
				}

				// The first generated part listing is logged only when at least one was produced.
				if (partListing.Count > 0) Global.logger.Info("Haworth dynamic pricing successful. " + partListing[0]);
				Global.logger.Info("Haworth dynamic pricing completed. Price: " + in_mfgInformation.PartInformation.ListPrice.ToString("N2"));
			}
			catch (SystemException ex)
			{
				Global.logger.Error("Problem with collecting pricing information from Haworth server. " + ex.ToString());
				Cursor.Current = Cursors.Default;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Numeric text is reformatted to two decimals, for example "12.5" becomes "12.50"; the
		/// literal "TBD" is kept, and any other text becomes "0.00".
		/// </summary>
		private string ShowUpchargesTBD(string in_value)
		{
			if (Double.TryParse(in_value, out var uprice))
				return string.Format("{0:N2}", uprice);
			else
				return (in_value == "TBD") ? in_value : "0.00";
		}
		/// <summary>
		/// Builds a grid row from the available grid's row template. Cells 0–5 hold image, code,
		/// description, price, option group and sub-option; the same image is also stored as the
		/// option's thumbnail.
		/// </summary>
		private DataGridViewRow CreateDataGridViewRowWithData(PartOptions theOption,
		  Image tmpImage)
		{
			// The template is cloned before the try, so the catch can return the partly filled row
			// instead of null.
			DataGridViewRow dgvarow = (DataGridViewRow)availableOptiondataGridView.RowTemplate.Clone();
			try
			{
				dgvarow.CreateCells(availableOptiondataGridView);
				theOption.SwatchData.ThumbNailImage = tmpImage;
				dgvarow.Cells[0].Value = tmpImage;
				dgvarow.Cells[1].Value = theOption.Code;
				dgvarow.Cells[2].Value = theOption.Description;
				// Fenvalor prices go through ShowUpchargesTBD as text; other prices must convert
				// to double, and when conversion fails the row comes back without its later cells
				// filled.
				if(this.processingFenvalor)
					dgvarow.Cells[3].Value = ShowUpchargesTBD(theOption.Price);  // temp improvement for Fenvalor pricing until available.
				else
				  dgvarow.Cells[3].Value = Convert.ToDouble(theOption.Price);
				dgvarow.Cells[4].Value = theOption.OptionGroup;
				dgvarow.Cells[5].Value = theOption.SubOption;

				return dgvarow;
			}
			catch (SystemException ex)
			{
				Global.logger.Error("Problem with processing options: " + ex.ToString());
				return dgvarow;
			}
		}

		/// <summary>
		/// Each call adds one image to thumbNailList and one to swatchList. It builds the row for
		/// sourceOption and registers its swatch name in availableSwatchCollection.
		/// </summary>
		private DataGridViewRow CreateAvailableOptionGridRow(PartOptions sourceOption, bool skipSwatchPreload)
		{
			PartOptions theOption = sourceOption;

			Image tmpImage = Properties.Resources.NotAvailableWaterMark;
			if (!skipSwatchPreload)
			{
				// With preload allowed, GetSwatchFor may also set the option's ImageName, FilePath
				// and images, which the ImageData below copies.
				tmpImage = GetSwatchFor(ref theOption);
			}
			else
			{
				theOption.SwatchData.ThumbNailImage = tmpImage;
				theOption.SwatchData.NormalImage = tmpImage;
			}

			// manage the list image.
			thumbNailList.Images.Add(tmpImage);
			this.swatchList.Images.Add(tmpImage);   // This never changes so can be used for the index reference
			int i = this.swatchList.Images.Count - 1;

			ImageData id = new ImageData();
			id.ImageName = theOption.SwatchData.ImageName;
			id.FilePath = theOption.SwatchData.FilePath;
			id.ThumbNailImage = theOption.SwatchData.ThumbNailImage;
			id.ListIndex = i;
			id.EnterpriseId = theApplication.mfgInfo.ID;

			// Duplicate swatch names keep the first ImageData with its list index; the row itself
			// still uses the new image at index i.
			if (!availableSwatchCollection.ContainsKey(theOption.SwatchData.ImageName))
			{
				availableSwatchCollection.Add(id.ImageName, id);
			}

			Image workingImage = thumbNailList.Images[i];
			// The swatch name is stored in the image's Tag, so a grid cell's image can be traced
			// back to its swatch; the cell-click handler reads this Tag and compares it with
			// blankSwatchName.
			workingImage.Tag = id.ImageName;

			// The row's Tag holds the PartOptions, which the double-click path and the
			// standard-match path read back.
			DataGridViewRow dgvarow = CreateDataGridViewRowWithData(theOption, workingImage);
			dgvarow.Tag = theOption;
			return dgvarow;
		}

		/// <summary>
		/// A part is accepted without user input only when it is a reoption and standard optioning
		/// is on; otherwise the accept button just gets focus and the user confirms.
		/// </summary>
		private void ProcessAcceptButton()
		{
			try
			{
				// This is for auto-options for re-options.
				if (this.mfgInfo.PartInformation.Reoption == 1 && theApplication.StandardOptioning)
				{
					Global.logger.Info("Processing acceptance due to reoption and standard optioning turned on. ");
					acceptButton_Click(null, null);
				}
				else
				{
					acceptButton.Select();
				}
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problem accepting information. " + ex.ToString());
			}
		}

		#endregion

		#region functions

		// Get the swatch to use for the option.
		private Image GetSwatchFor(ref PartOptions option)
		{
			// The swatch name is chosen in this order: an existing ImageName; else the first
			// pipe-separated Material value, for example "Oak|Maple" gives "Oak"; else the
			// watermark.
			try
			{
				Image swatchImage = null;
				Pair<string, Image> swatchInfo = new Pair<string, Image>();

				if (option.SwatchData.ImageName != "")
				{
					//find swatch
					GetSwatchInformation(out swatchInfo, out swatchImage, option);
				}
				else if (option.Material != "")
				{
					// Use the first material name as the swatch lookup.
					string[] sValues = Utilities.splitByPipe(option.Material);
					// If splitting Material yields no values, swatchImage stays null and null is
					// returned.
					if (sValues.Length > 0)
					{
						option.SwatchData.ImageName = sValues[0];
						GetSwatchInformation(out swatchInfo, out swatchImage, option);
					}
				}
				else
				{
					// no swatch available.
					swatchImage = Properties.Resources.NotAvailableWaterMark;
					// blankSwatchName marks an option without a swatch; the selected-grid click
					// handler checks for it and shows NoSwatchAvailable.
					option.SwatchData.ThumbNailImage = swatchImage;
					option.SwatchData.NormalImage = swatchImage;
					option.SwatchData.ImageName = PartOptionsForm.blankSwatchName;
				}
				return swatchImage;
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems processing swatch for option. " + ex.ToString());
				// Null is returned on failure, so the caller gets no image for this option.
				return null;
			}
		}
		/// <summary>
		/// Looks up the swatch by enterprise ID and image name. A found image becomes the option's
		/// normal image and its path is copied; a file path that does not exist on disk only logs a
		/// warning.
		/// </summary>
		private void GetSwatchInformation(out Pair<string, Image> swatchInfo, out Image swatchImage, PartOptions option)
		{
			try
			{
				swatchInfo = GetSwatch(theApplication.mfgInfo.ID, option.SwatchData.ImageName);
				if (swatchInfo.Second != null)
				{
					// Indicate image and filepath
					option.SwatchData.NormalImage = swatchInfo.Second;
					option.SwatchData.FilePath = swatchInfo.First;
					if (option.SwatchData.FilePath != "")
					{
						if (!File.Exists(option.SwatchData.FilePath))
						{
							Global.logger.Warn("Swatch does not exist: " +
								option.SwatchData.FilePath + " : " + option.Code);
						}
					}
					swatchImage = swatchInfo.Second;
				}
				else
				{
					// no swatch available.
					swatchImage = Properties.Resources.NotAvailableWaterMark;
				}
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems getting swatch information for: " + ex.ToString() + " :");
				// Both out parameters must be assigned on every path, so the failure path sets
				// them to null.
				swatchInfo = null;
				swatchImage = null;
			}
		} // end GetSwatchInformation

		private MultiGraphicInformation GetMultiGraphicInfo(ManufactureInformation mfgInfo, PartOptions option)
		{
			MultiGraphicInformation multiGraphics = new MultiGraphicInformation();
			try
			{
				// MGT, MGV and the drawing's MGTN are passed as they stand, with the part name and
				// catalog ID; an exception yields null rather than the empty object built above.
				multiGraphics =
				  theApplication.catalogs.GetPartMultiGraphicInformation(mfgInfo.PartInformation.Name,
					mfgInfo.CatalogInfo.ID, option.MGT, option.MGV, option.DrawingInformation.MGTN);
				return multiGraphics;
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems collecting multi graphic information. " + ex.ToString());
				return null;
			}
		}

		private List<KeyValuePair<string, string>> GetMultiGraphicPartsList3D(MultiGraphicInformation inMultiGraphics)
		{
			List<KeyValuePair<string, string>> parts3d = new List<KeyValuePair<string, string>>();
			try
			{
				// An empty drawing string gives an empty list, not null; null comes only from the
				// catch.
				if (inMultiGraphics.Drawing3D == "")
					return parts3d;

				// Part names and offsets are split on '|' and trimmed, then paired by position.
				// Example: "A|B" with "1;2;3;4|" gives (A, "1;2;3;4") and (B, "0;0;0;0").
				string[] parts =inMultiGraphics.Drawing3D.Split('|').Select(sValue => sValue.Trim()).ToArray();
				List<string> lstOffsetInformation = new List<string>();
				if(inMultiGraphics.Drawing3DOffset!="")
				  lstOffsetInformation =inMultiGraphics.Drawing3DOffset.Split('|').Select(sValue => sValue.Trim()).ToList();
				for (int i = 0; i < parts.Length; i++)
				{
					string sOffset = "";
					if (lstOffsetInformation.Count == 0)
						sOffset = "0;0;0;0";
					else
					{
						// When an offset list is present but shorter than the part list, this
						// index throws and the method returns null.
						sOffset = lstOffsetInformation[i];
						if (sOffset == "")
							sOffset = "0;0;0;0";
					}
					parts3d.Add(new KeyValuePair<string, string>(parts[i], sOffset));
				}
				Global.logger.Info("Collected multigraphic information: " + inMultiGraphics.Drawing3D);
				return parts3d;
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems collecting multi graphic parts." + ex.ToString());
				return null;
			}
		} // End GetMultiGraphicPartsList

		/// <summary>
		/// Same pairing as the 3D version, but reads Drawing2D and Drawing2DOffset, with the same
		/// "0;0;0;0" default for missing offsets.
		/// </summary>
		private List<KeyValuePair<string, string>> GetMultiGraphicPartsList2D(MultiGraphicInformation inMultiGraphics)
		{
			List<KeyValuePair<string, string>> parts2d = new List<KeyValuePair<string, string>>();
			try
			{
				if (inMultiGraphics.Drawing2D == "")
					return parts2d;

				string[] parts = inMultiGraphics.Drawing2D.Split('|').Select(sValue => sValue.Trim()).ToArray();
				List<string> lstOffsetInformation = new List<string>();
				if (inMultiGraphics.Drawing2DOffset != "")
					lstOffsetInformation = inMultiGraphics.Drawing2DOffset.Split('|').Select(sValue => sValue.Trim()).ToList();
				for (int i = 0; i < parts.Length; i++)
				{
					string sOffset = "";
					if (lstOffsetInformation.Count == 0)
						sOffset = "0;0;0;0";
					else
					{
						// When the 2D offset list is present but shorter than the part list, this
						// index throws and the method returns null.
						sOffset = lstOffsetInformation[i];
						if (sOffset == "")
							sOffset = "0;0;0;0";
					}
					parts2d.Add(new KeyValuePair<string, string>(parts[i], sOffset));
				}
				Global.logger.Info("Collected multigraphic information: " + inMultiGraphics.Drawing2D);
				return parts2d;
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems collecting multi graphic parts." + ex.ToString());
				return null;
			}
		} // End GetMultiGraphicPartsList2D

		#endregion

		#region Controller Events

		/// <summary>
		/// Handles returning the image file created by the 3D Viewer
		/// and stores its name with the part.
		/// </summary>
		/// <param name="imgpath">The full path and file name/extension of the Images that were generated</param>
		private void optionsPartPreviewControl_GetImageFile_Complete(string imgpath)
		{
			try
			{
				Global.logger.Info("Generated Image filename: " + imgpath);

				// The bytes are decoded into an Image before the name is stored, so data that does
				// not decode throws and the part's image name is left unchanged.
				byte[] imgdata = optionsPartPreviewControl.GetImageBytes();
				MemoryStream ms = new MemoryStream(imgdata);
				Image img = Image.FromStream(ms);

				// update the mfg with the image information.
				mfgInfo.PartInformation.ImageInformation.ImageName = imgpath;
			}
			catch (Exception ex)
			{
				Global.logger.Error("Problems with processing the part image file." + ex.ToString());
			}
		}

		private void optionsPartPreviewControl_GetImageFile_Error(string error)
		{
			// Generation errors are only logged; the part's image information is not changed.
			Global.logger.Warn("Part Picture Generation Error: " + error);
		}

		#endregion

		#region grid events


		private void selectedOptiondataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				var currentCell = selectedOptiondataGridView.CurrentCell;
				// Only clicks on column 0 that hold an image are handled; other columns and empty
				// cells are ignored.
				if (currentCell != null && currentCell.ColumnIndex == 0 && currentCell.Value != null)
				{
					Image img = (Image)currentCell.Value;
					if (img.Tag != null)
					{
						string stag = (string)img.Tag;
						// The blank swatch marker clears the preview and shows the no-swatch text
						// instead of the option's data.
						if (stag == blankSwatchName)
						{
							swatchLabelName.Text = NoSwatchAvailable;
							swatchPictureBox.Image = null;
							return;  // go no further
						}
						// The row's Tag supplies the PartOptions whose SwatchData name and normal
						// image fill the preview.
						PartOptions po =
							(PartOptions)selectedOptiondataGridView.Rows[currentCell.RowIndex].Tag;
						ImageData id = po.SwatchData;
						if (id != null)
						{
							swatchLabelName.Text = id.ImageName;
							swatchPictureBox.Image = id.NormalImage;
						}
					}
				}
			}
			catch (SystemException ex)
			{
				Global.logger.Error("Exception: " + ex.ToString());
			}
		}


		#endregion


		/// <summary>
		/// Compares the form's top plus the value held in parentHeight (the form's Width) plus the
		/// viewer width against the screen's working-area width.
		/// </summary>
		private void PositionSwatchViewer(ref SwatchViewer viewer)
		{
			int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
			int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
			Point theLocation = this.Location;
			int parentWidth = this.Height;
			int parentHeight = this.Width;
			int swatchHeight = viewer.Height;
			int swatchWidth = viewer.Width;

			int newLeft = -1;
			int newTop = -1;

			if (theLocation.Y + parentHeight + swatchWidth > screenWidth)
			{
				viewer.CenterOnParent();
			}
			else
			{
				// In this branch the viewer's top lines up with the form's top, and its left edge
				// is set five pixels past the form's X plus its width.
				newTop = theLocation.Y;
				newLeft = theLocation.X + parentHeight + 5;
			}
			viewer.Location = new Point(newLeft, newTop);
		}

	} // end partial class
}
