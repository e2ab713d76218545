using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using C1.Win.Command;
using System.Net.WebSockets;
using System.Drawing;
using Fenvalor;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Data.Common;


namespace EnterpriseManagerControl.v8
{
	public partial class CatalogReaderControl : UserControl
	{

		public ManufactureInformation GetProcessedList(ManufactureInformation in_MfgInformation, ref PartOptionsForm ref_partOptionsForm)
		{
			try
			{

				if (in_MfgInformation == null)
				{
					Global.logger.Info("GetProcessedList:  No information to process. ");
					return in_MfgInformation;
				}

				// Set Manufacturer ID based on code if information was submitted
				if (in_MfgInformation.CatalogInfo.Code.Length > 0)
				{
					// Update Fenvalor code
					if (in_MfgInformation.Code.ToUpper() == "ALLSTEEL") in_MfgInformation.Code = "ALL";

					Catalog activeCatalog = null;
					if (!isCatalogCodeinActiveList(ActiveCatalogs, in_MfgInformation.CatalogInfo.Code.ToUpper(), ref activeCatalog))
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Catalog '" + in_MfgInformation.CatalogInfo.Code + "' is not active or not available for Manufacturer: " + in_MfgInformation.Code);
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						return in_MfgInformation;
					}

					// Get Manufacturer information
					in_MfgInformation.ID = activeCatalog.EnterpriseID;
					var enterprise = catalogs.GetEnterprise(in_MfgInformation.ID);
					in_MfgInformation.Code = enterprise.Code;
					in_MfgInformation.Name = enterprise.Name;

					// Get Catalog information
					Catalog cat = null;
					cat = catalogs.GetCatalogInformation(in_MfgInformation.ID.ToString(), in_MfgInformation.CatalogInfo.Code, activeCatalog.ID.ToString(), "");
					if (cat == null || cat.ID == 0)
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Catalog '" + in_MfgInformation.CatalogInfo.Code + "' does not exist for Manufacturer: " + in_MfgInformation.Code);
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						return in_MfgInformation;
					}

					in_MfgInformation.CatalogInfo.ID = cat.ID;
					in_MfgInformation.CatalogInfo.Code = cat.Code;
					in_MfgInformation.CatalogInfo.Name = cat.Name;
					in_MfgInformation.CatalogInfo.Description = cat.CatDesc_Description;
					in_MfgInformation.CatalogInfo.Version = cat.Version;
					in_MfgInformation.CatalogInfo.StartDate = cat.StartDate.ToString();
					in_MfgInformation.CatalogInfo.EndDate = cat.EndDate.ToString();
					
					// Process part 
					if (in_MfgInformation.PartInformation.Name.Contains("*") || in_MfgInformation.CatalogInfo.Code.Length == 0)
					{
						return in_MfgInformation;
					}

					Global.logger.Info("Getting Part Information.");

					// Get Part information
					DataTable dtParts = catalogs.GetPartInformation(1, in_MfgInformation.PartInformation.Name, in_MfgInformation.CatalogInfo.ID.ToString());
					if (dtParts.Rows.Count == 0)
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", " Part does not exist in catalog.");
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						return in_MfgInformation;
					}
					in_MfgInformation.PartInformation.ID = (System.UInt64)(long)dtParts.Rows[0]["ID"];

					Global.logger.Info("Getting Part Detail Information");
					PartInformation dataPartInfo;

					// Process incoming operations
					var oldPartOptions = in_MfgInformation.PartInformation.PartOptions;
					var oldPriceZone = in_MfgInformation.PartInformation.PriceZone;

					dataPartInfo = catalogs.GetPartDetailInformation(1, in_MfgInformation.PartInformation.Name, in_MfgInformation.PartInformation.ID, in_MfgInformation.CatalogInfo.ID);
					in_MfgInformation.PartInformation = dataPartInfo;
					string priceZoneDescription = catalogs.GetPriceZoneDescription(in_MfgInformation.CatalogInfo.ID, oldPriceZone);
					in_MfgInformation.PartInformation.PriceZoneDescription = priceZoneDescription;

					// Make temporary until part options is set
					if (!isZoneInRange(in_MfgInformation.CatalogInfo.ID, oldPriceZone))
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", " Price Zone invalid for part. ");
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						return in_MfgInformation;
					}

					Global.logger.Info("Collection options for part. ");

					in_MfgInformation.PartInformation.PartOptions = oldPartOptions;
					in_MfgInformation.PartInformation.PriceZone = oldPriceZone;
					in_MfgInformation.PartInformation.PriceLine = 1;
					in_MfgInformation.PartInformation.Reoption = 0;

					if (in_MfgInformation.PartInformation.PartOptions.Count() > 0)
					{
						dataPartInfo.PartOptions = in_MfgInformation.PartInformation.PartOptions;
						in_MfgInformation.PartInformation = dataPartInfo;
					}

					Global.logger.Info("Getting Part Base price. ");

					// Get List price information
					in_MfgInformation.PartInformation.ListPrice = catalogs.GetPartPrice(in_MfgInformation.PartInformation.ID, in_MfgInformation.CatalogInfo.ID, in_MfgInformation.PartInformation.PriceZone);

					Global.logger.Info("Transferring MFG information.");

					// Make a copy for internal use
					mfgInfo = MakeCopyOf(in_MfgInformation);

					// Process operations
					Global.logger.Info("Preparing to process incoming options.");

					ref_partOptionsForm.processingFenvalor = SetupForFenvalorCatalogs(ref mfgInfo, mfgInfo.CatalogInfo.ID);
					ref_partOptionsForm.processingHaworth = SetupForHaworthDynamicPricing(ref mfgInfo, mfgInfo.CatalogInfo.ID);
					List<PartOptions> resultingOptionsInfo;

					if (ref_partOptionsForm.processingFenvalor)
					{
						GetFenvalorPriceList(ref mfgInfo);

						// Create file names 
						ref_partOptionsForm.fenvalorSelectedFeaturesXMLFile = Utilities.GenerateOutputFileName(mfgInfo, "SelectedFeatures.xml");
						ref_partOptionsForm.fenvalorResultsFromProcessFileName = Utilities.GenerateOutputFileName(mfgInfo, "ResultsFromProcessEndPoint.xml");
						ref_partOptionsForm.fenvalorPartXMLFile = Utilities.GenerateOutputFileName(mfgInfo, "CreatePartSpecification.xml");

						// Create product information
						Fenvalor.ProductData prodInfo = GenerateProductInformation(ref mfgInfo);
						// Get part information
						GetFenvalorPartInformation(ref_partOptionsForm.fenvalorPartXMLFile, prodInfo);
						// Wait for complete file
						Fenvalor.Utilities.WaitForCompleteFile(ref_partOptionsForm.fenvalorPartXMLFile);
						CreateInputProcessFile(mfgInfo, ref_partOptionsForm.fenvalorSelectedFeaturesXMLFile, true);
						ref_partOptionsForm.ProcessEndPoint(ref_partOptionsForm.fenvalorResultsFromProcessFileName, Utilities.GenerateOutputFileName(mfgInfo, "SelectedFeatures.xml"));
						// Wait for complete resulting 
						Fenvalor.Utilities.WaitForCompleteFile(ref_partOptionsForm.fenvalorResultsFromProcessFileName);
						
						// Check if this product should only be processed via SmartTools ?
						var xmlFenvalorDocument = getFenvalorXMLDocment(ref_partOptionsForm.fenvalorPartXMLFile);
						var productDetails = prodInfo.GetProductDetails(xmlFenvalorDocument);
						if (productDetails != null)
						{
							if (productDetails.IsSmartToolsOnly)
							{
								in_MfgInformation.PartInformation.Note = FenvalorSmartTools;
								return in_MfgInformation;
							}
						}
					}

					//---------------------------------------------------------
					resultingOptionsInfo = ref_partOptionsForm.ProcessIncomingOptionsInformation(in_MfgInformation);
					//---------------------------------------------------------

					if (ref_partOptionsForm.processingFenvalor)
					{
						// update TBD
						for (int index = 0; index < resultingOptionsInfo.Count; index++)
						{
							if (resultingOptionsInfo[index].Price == "TBD") resultingOptionsInfo[index].Price = "0.00";
						}
					}

					in_MfgInformation.PartInformation.ListPrice = ref_partOptionsForm.GetTotalListPrice();
					in_MfgInformation.PartInformation.PartOptions = resultingOptionsInfo;
				}
			}
			catch (Exception e)
			{
				Global.logger.Error("Errors Processing Manufacturer Information." + e.ToString(), null, true);
				in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Errors Processing Manufacturer Information. ");
			}

			return in_MfgInformation;
		}


		
		public void ProcessManufacturerInformation(ManufactureInformation in_MfgInformation, bool in_processOnlyPartInformation = false, bool in_launchPartOptionsForm = true)
		{
			try
			{
				bool processingFenvalor = false;
				bool processingHaworth = false;

				// Handle null pointer
				if (in_MfgInformation == null)
				{
					Global.logger.Info("ProcessManufacturerInformation:  No information to process. ");
					in_MfgInformation = new ManufactureInformation();
					in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR:", "Manufacturer information does not exist or not activated. ");
					NotifyCallingApplication(in_MfgInformation);
					return;
				}

				// Set Manufacturer ID based on code if information was submitted
				if (in_MfgInformation.Code.Length > 0 && in_MfgInformation.CatalogInfo.Code.Length == 0)
				{
					Enterprise activeEnterprise = null;
					// Update Fenvalor code
					if (in_MfgInformation.Code.ToUpper() == "ALLSTEEL") in_MfgInformation.Code = "ALL";

					// Look for code near top of list 
					if (!isEnterpriseCodeinActiveList(ActiveEnterprises, in_MfgInformation.Code.ToUpper(), ref activeEnterprise))
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Manufacturer not available or inactive: " + in_MfgInformation.Code);
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						NotifyCallingApplication(in_MfgInformation);
						return;
					}

					// Get Manufacturer information
					in_MfgInformation.ID = activeEnterprise.ID;
					in_MfgInformation.Code = activeEnterprise.Code;
					in_MfgInformation.Name = activeEnterprise.Name;

					if (in_MfgInformation.ID == 0)
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Manufacturer Code does not exist. ");
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						NotifyCallingApplication(in_MfgInformation);
						return;
					}

					Global.logger.Info("Acquired Enterprise ID: " + in_MfgInformation.ID.ToString());
				}

				// Set Manufacturer ID based on catalog id if information was submitted
				if (in_MfgInformation.CatalogInfo.Code.Length > 0)
				{
					Catalog activeCatalog = null;
					if (!isCatalogCodeinActiveList(ActiveCatalogs, in_MfgInformation.CatalogInfo.Code.ToUpper(), ref activeCatalog))
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Catalog '" + in_MfgInformation.CatalogInfo.Code + "' is not active or not available for Manufacturer: " + in_MfgInformation.Code);
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						NotifyCallingApplication(in_MfgInformation);
						return;
					}

					// Get Manufacturer information
					in_MfgInformation.ID = activeCatalog.EnterpriseID;
					var enterprise = catalogs.GetEnterprise(in_MfgInformation.ID);
					in_MfgInformation.Code = enterprise.Code;
					in_MfgInformation.Name = enterprise.Name;

					// Get Catalog information
					Catalog cat = null;
					cat = catalogs.GetCatalogInformation(in_MfgInformation.ID.ToString(), in_MfgInformation.CatalogInfo.Code, activeCatalog.ID.ToString(), "");
					if (cat.ID == 0)
					{
						in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Catalog '" + in_MfgInformation.CatalogInfo.Code + "' does not exist for Manufacturer: " + in_MfgInformation.Code);
						Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
						NotifyCallingApplication(in_MfgInformation);
						return;
					}

					in_MfgInformation.CatalogInfo.ID = cat.ID;
					in_MfgInformation.CatalogInfo.Code = cat.Code;
					in_MfgInformation.CatalogInfo.Name = cat.Name;
					in_MfgInformation.CatalogInfo.Description = cat.CatDesc_Description;
					in_MfgInformation.CatalogInfo.Version = cat.Version;
					in_MfgInformation.CatalogInfo.StartDate = cat.StartDate.ToString();
					in_MfgInformation.CatalogInfo.EndDate = cat.EndDate.ToString();

					// Detect catalogs that need additional processing 
					processingFenvalor = SetupForFenvalorCatalogs(ref in_MfgInformation, cat.ID);
					processingHaworth = SetupForHaworthDynamicPricing(ref in_MfgInformation, cat.ID);
					Global.logger.Info("Acquired Catalog: " + in_MfgInformation.CatalogInfo.Code + " : " + in_MfgInformation.CatalogInfo.Name + " : " + in_MfgInformation.CatalogInfo.Version);
				}

				// Only manufacturer code provided, select node in the browse tree
				if (in_MfgInformation.Code.Length > 0 && in_MfgInformation.CatalogInfo.Code.Length == 0 && in_MfgInformation.PartInformation.Name.Length == 0)
				{
					SelectBrowserTreeNode(NodeLevel.Enterprise, in_MfgInformation.Code);
					return;
				}

				// Both manufacturer and catalog provided, but no part number, select node in the browse tree
				if (in_MfgInformation.Code.Length > 0 && in_MfgInformation.CatalogInfo.Code.Length > 0 && in_MfgInformation.PartInformation.Name.Length == 0)
				{
					SelectBrowserTreeNode(NodeLevel.Catalog, in_MfgInformation.CatalogInfo.Code);
					return;
				}

				// Process part 
				if (in_MfgInformation.PartInformation.Name.Contains("*") || in_MfgInformation.CatalogInfo.Code.Length == 0)
				{
					//----------------------------------------------------
					if (in_MfgInformation.PartInformation.PriceLine == 1) in_launchPartOptionsForm = true;
					SearchForParts(in_MfgInformation, in_launchPartOptionsForm);
					in_launchPartOptionsForm = true; // need to keep true so the PO form is reset to true after the user clicked "Apply" for the first time
					//----------------------------------------------------
					return;
				}

				// Prevent the PO Form from being launched any time a part number is sent from Configura
				if (CallingApplication != CallingApplicationEnum.Configura)
				{
					in_launchPartOptionsForm = true;
				}

				// Get Part information
				DataTable dtParts = catalogs.GetPartInformation(1, in_MfgInformation.PartInformation.Name, in_MfgInformation.CatalogInfo.ID.ToString());
				if (dtParts.Rows.Count == 0)
				{
					in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", " Part does not exist in catalog.");
					Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
					NotifyCallingApplication(in_MfgInformation);
					return;
				}
				in_MfgInformation.PartInformation.ID = (System.UInt64)(long)dtParts.Rows[0]["ID"];

				//-----------
				// Flags

				//
				// Force price line operation. 
				// Happens for the first time items are placed on SSS or Configura and their quanity as changed.
				//
				int v_priceLine = 0;
				if (in_MfgInformation.PartInformation.PriceLine == 1)
				{
					Global.logger.Info("Performing price line operation for part: " + in_MfgInformation.PartInformation.Name);
					v_priceLine = in_MfgInformation.PartInformation.PriceLine;
				}

				//
				// Refresh cached image for providing latest instructions
				//
				int v_refreshImage = 0;
				if (in_MfgInformation.PartInformation.RegenerateImage == 1)
				{
					Global.logger.Info("Performing price line operation for part: " + in_MfgInformation.PartInformation.Name);
					v_refreshImage = in_MfgInformation.PartInformation.RegenerateImage;
				}

				//
				// Re-option selection. 
				// Happens when an item is place on SSS or Configura and was existing item form staging area.
				// 
				int v_reoption = 0;
				if (in_MfgInformation.PartInformation.Reoption == 1)
				{
					Global.logger.Info("Performing reoption operation for part: " + in_MfgInformation.PartInformation.Name);
					v_reoption = in_MfgInformation.PartInformation.Reoption;
				}

				// Get Part information
				PartInformation dataPartInfo;

				// Process incoming operations
				var oldPartOptions = in_MfgInformation.PartInformation.PartOptions;
				var oldPriceZone = in_MfgInformation.PartInformation.PriceZone;

				// Defaults
				dataPartInfo = catalogs.GetPartDetailInformation(1, in_MfgInformation.PartInformation.Name, in_MfgInformation.PartInformation.ID, in_MfgInformation.CatalogInfo.ID);
				in_MfgInformation.PartInformation = dataPartInfo;
				string priceZoneDescription = catalogs.GetPriceZoneDescription(in_MfgInformation.CatalogInfo.ID, oldPriceZone);
				in_MfgInformation.PartInformation.PriceZoneDescription = priceZoneDescription;

				//Re-assign
				in_MfgInformation.PartInformation.PartOptions = oldPartOptions;
				in_MfgInformation.PartInformation.PriceZone = oldPriceZone;

				// Obtain additional fenvalor catalog information if needed.
				if (processingFenvalor)
				{
					// Get catalog features information based on priceList.
					GetFenvalorPriceList(ref in_MfgInformation);
				}

				// Make temporary until part options is set
				if (!isZoneInRange(in_MfgInformation.CatalogInfo.ID, in_MfgInformation.PartInformation.PriceZone))
				{
					in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", " Price Zone invalid for part. ");
					Global.logger.Info(in_MfgInformation.ErrorInformation.Message);
					NotifyCallingApplication(in_MfgInformation);
					return;
				}

				// Default to what CE is sending. 
				in_MfgInformation.PartInformation.PriceLine = v_priceLine;
				in_MfgInformation.PartInformation.RegenerateImage = v_refreshImage;
				in_MfgInformation.PartInformation.Reoption = v_reoption;

				//-----------
				// Do we have options from deltas ?
				bool foundOperations = false;
				if (in_MfgInformation.PartInformation.PartOptions.Count() > 0)
				{
					foundOperations = true;
					dataPartInfo.PartOptions = in_MfgInformation.PartInformation.PartOptions;
					in_MfgInformation.PartInformation = dataPartInfo;
				}

				//
				// No operations to process. Entire base custom information.
				//
				if (in_processOnlyPartInformation)
				{
					NotifyCallingApplicationOfPartInformation(in_MfgInformation);
					mfgInfo = in_MfgInformation;
					return;
				}

				// Get List price information
				in_MfgInformation.PartInformation.ListPrice = catalogs.GetPartPrice(in_MfgInformation.PartInformation.ID, in_MfgInformation.CatalogInfo.ID, in_MfgInformation.PartInformation.PriceZone);

				// Get catalog path
				in_MfgInformation.CatalogInfo.TOCPath = catalogs.GetPartCatalogPath(in_MfgInformation);

				// Make a copy for internal use
				mfgInfo = in_MfgInformation;
				Global.logger.Info("Getting path to part: " + mfgInfo.CatalogInfo.TOCPath);
				// Keep a copy of incoming tag information
				mfgInfo.TagInformation = new TagInformation(in_MfgInformation.TagInformation);

				Global.logger.Info("Acquired Part Information: " + in_MfgInformation.PartInformation.Name);

				// Generate xml file about incoming information for debugging purposes
				if (Debugger.IsAttached)
				{
					string outputFile = Utilities.GetUserApplicationDataFolder();
					string priceLine = "";
					if (v_priceLine == 1) priceLine = "price_line";

					outputFile += string.Format(@"\IncomingManufacturerInformation_{0}.xml", priceLine);
					var xmlGenerator = new XMLGenerator("", outputFile);
					xmlGenerator.Export(in_MfgInformation, "");

				}

				DisplayPartOptionInformation(foundOperations ,in_launchPartOptionsForm, mfgInfo.CatalogInfo.Notes == m_Fenvalor, processingHaworth);
			}
			catch (Exception e)
			{
				Global.logger.Error("Errors processing incoming Manufacturer Information." + e.ToString(), null, true);
				try
				{
					in_MfgInformation.ErrorInformation = new ErrorInformation("ERROR: ", "Errors processing incoming Manufacturer Information. ");
					NotifyCallingApplication(in_MfgInformation);
				}
				catch (Exception notifyException)
				{
					Global.logger.Error("Problems processing notification information to calling application. " + notifyException.ToString(), null, true);
				}
			}
		}


		//
		// Perform veritfications that are not standard to all catalogs
		//
		private void GetFenvalorPriceList(ref ManufactureInformation in_MfgInformation)
		{
			try
			{
				// Verify table column exists
				bool doesColumnExist = catalogs.CheckIfColumnExists(in_MfgInformation.CatalogInfo.ID, "PRICE_LIST", "ENT_PRICELIST");

				// Get price line from zone value
				const long c_defaultPriceLine = 202;
				long priceList = c_defaultPriceLine;
				if (doesColumnExist)
					priceList = catalogs.GetPriceZoneListValue(in_MfgInformation.CatalogInfo.ID, in_MfgInformation.PartInformation.PriceZone);

				in_MfgInformation.PartInformation.PriceList = priceList;
			}
			catch (Exception e)
			{
				Global.logger.Error("Problems getting price list information for Fenvalor. " + e.ToString(), null, true);
			}
		}

		//
		// This method only called when part is the only part information transfer. 
		// Most likely to occur to bring in custom part information for costing. 
		//
		private void NotifyCallingApplicationOfPartInformation(ManufactureInformation in_MfgInformation)
		{
			try
			{
				// Generate xml file for comparison purposes
				var xmlGenerator = new XMLGenerator("", "");
				xmlGenerator.Export(in_MfgInformation, "");
				Global.logger.Info("Generated export file: " + xmlGenerator.OutputFile);

				//
				// Required
				//
				ManufactureInformation mfgInformation = new ManufactureInformation();
				mfgInformation = MakeCopyOf(in_MfgInformation);

				Global.logger.Info("Sending notification of export to calling application. ");
				//
				MfcInformationDataChangedEventArgs e = new MfcInformationDataChangedEventArgs();
				e.Count = 1;
				e.mfgInformation = mfgInformation;
				e.Record = 0;
				OnMfcInformationDataChanged(e);
			}
			catch (Exception e)
			{
				Global.logger.Error("Problems processing notification information to calling application. " + e.ToString(),null, true);
			}

		}


		//
		// Send back information when errors discovered. 
		//
		private void NotifyCallingApplication(ManufactureInformation in_MfgInformation)
		{
			// Generate xml file for debugging purposes
			var xmlGenerator = new XMLGenerator("", "");
			xmlGenerator.Export(in_MfgInformation, "");
			Global.logger.Info("Generated export file: " + xmlGenerator.OutputFile);

			Global.logger.Info("Sending notification to calling application ... :" + in_MfgInformation.ErrorInformation.Message);

			//
			// Tell the calling application that we need to know what the active part option selection is. 
			// Calling application does not have the ability to "pass" the information to this control 
			// other then through notification of an event and a delegate. 
			//
			MfcInformationDataChangedEventArgs e = new MfcInformationDataChangedEventArgs();
			e.Count = 1;
			e.mfgInformation = in_MfgInformation;
			e.Record = 0;
			OnMfcInformationDataChanged(e);
		}


		
		private bool isEnterpriseCodeinActiveList(SortedList<string, Enterprise> listing, string in_EnterpriseCode, ref Enterprise returnEnterprise)
		{
			bool containsKey = false;

			try
			{
				foreach (var item in listing)
				{
					if (item.Value.Code == in_EnterpriseCode)
					{
						containsKey = true;
						returnEnterprise = item.Value;
						break;
					}
				}

				return containsKey;
			}
			catch (Exception e)
			{
				Global.logger.Info("Problems searching for Code in active enterprise listing. " + e.ToString());
				return containsKey;
			}
		}

		//
		// Search for catalog by primary key
		//
		private bool isCatalogCodeinActiveList(SortedList<string, Catalog> listing, string in_CatalogCode, ref Catalog out_activeCatalog)
		{
			bool containsCatalogCode = false;

			try
			{
				foreach (var item in listing)
				{
					if (item.Value.Code == in_CatalogCode)
					{
						containsCatalogCode = true;
						out_activeCatalog = item.Value;
						break;
					}
				}

				return containsCatalogCode;
			}
			catch (Exception e)
			{
				Global.logger.Info("Problems searching for Code in active catalog listing. " + e.ToString());
				return containsCatalogCode;
			}
		}

		#region Menu Items

		private void localDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_useRemoteBlockData)
			{
				m_useRemoteBlockData = false;
				localDataToolStripMenuItem.Checked = m_useRemoteBlockData;
			}
			else
			{
				m_useRemoteBlockData = true;
				localDataToolStripMenuItem.Checked = m_useRemoteBlockData;
			}

		}

		private void connectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				int results = catalogs.DataConnection();
				//
				// Connection changed, need to refresh and reload information
				//
				if (results == 1)
				{
					Global.logger.Info("Reloading active catalog information due to connection update. ");

					toolStripStatusLabel.Text = "";
					ReloadInformation();
				}
				//
				// Message of some kind
				//
				else if (results == -1)
				{
					string message = "Invalid data information provided. Check data path to make sure it's correct. ";
					Global.logger.Info(message);
					MessageBox.Show(message, "Connection Information: ", MessageBoxButtons.OK, MessageBoxIcon.Error);
					ReloadInformation();
				}

				UpdateConnectionStatus(results);

				// 
				// Trigger event to update calling application
				//
				ServerInformationChangedEventArgs e1 = new ServerInformationChangedEventArgs();
				e1.ServerConnectionInformation = GetServerInformation();
				OnServerConnectionInformationChanged(e1);
			}
			catch (Exception except)
			{
				Global.logger.Info("Problems with changing server connection information." + except.ToString());
			}
		}

		private void UpdateConnectionStatus(int results)
		{
			toolStripStatusLabel.Text = "";
			toolStripStatusLabel.BackColor = Color.Empty;

			if (results == 1)
			{
				connectionToolStripMenuItem.Image = EnterpriseManagerControl.v8.Properties.Resources.Green16x16wShine;
				toolStripStatusLabel.Text = "";
			}
			else
			{
				connectionToolStripMenuItem.Image = EnterpriseManagerControl.v8.Properties.Resources.Red16x16wShine;
				toolStripStatusLabel.BackColor = Color.Red;
				toolStripStatusLabel.Text = "No data connection !";
			}

		}

		private void ResetPartSearchCheckBoxes()
		{
			partDescriptionToolStripMenuItem.Checked = false;
			partNumberToolStripMenuItem.Checked = false;
		}


		private void ResetSearchLimitSelections()
		{
			limit50.Checked = false;
			limit100.Checked = false;
			limit250.Checked = false;
			limit500.Checked = false;
			limit1000.Checked = false;
		}

		private void UpdatedSearchLimitSetting(int in_value)
		{
			Properties.Settings.Default.SearchLimit = in_value;
			Properties.Settings.Default.Save();
		}


		private void limit50_Click(object sender, EventArgs e)
		{
			catalogs.SearchResultsLimit = 50;
			ResetSearchLimitSelections();
			limit50.Checked = true;
			UpdatedSearchLimitSetting(50);
		}

		private void limit100_Click(object sender, EventArgs e)
		{
			catalogs.SearchResultsLimit = 100;
			ResetSearchLimitSelections();
			limit100.Checked = true;
			UpdatedSearchLimitSetting(100);
		}

		private void limit250_Click(object sender, EventArgs e)
		{
			catalogs.SearchResultsLimit = 250;
			ResetSearchLimitSelections();
			limit250.Checked = true;
			UpdatedSearchLimitSetting(250);
		}

		private void limit500_Click(object sender, EventArgs e)
		{
			catalogs.SearchResultsLimit = 500;
			ResetSearchLimitSelections();
			limit500.Checked = true;
			UpdatedSearchLimitSetting(500);
		}

		private void limit1000_Click(object sender, EventArgs e)
		{
			catalogs.SearchResultsLimit = 1000;
			ResetSearchLimitSelections();
			limit1000.Checked = true;
			UpdatedSearchLimitSetting(1000);
		}

		private void partNumberToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SearchByPart();
		}

		public void SearchByPart()
		{
			ResetPartSearchCheckBoxes();
			partNumberToolStripMenuItem.Checked = true;
			
			Properties.Settings.Default.SearchBy = "Part";
			Properties.Settings.Default.Save();

			comboBox1.SelectedIndex = 0;
			toolStripStatusLabel1.Text = "";

			UpatePartSearchComboBoxWithHistory("Search Part Number", comboBox1.SelectedIndex);
		}

		private void partDescriptionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SearchByDescription();
		} 

		public void SearchByDescription()
		{
			ResetPartSearchCheckBoxes();
			partDescriptionToolStripMenuItem.Checked = true;

			Properties.Settings.Default.SearchBy = "Description";
			Properties.Settings.Default.Save();

			comboBox1.SelectedIndex = 1;
			toolStripStatusLabel1.Text = "";

			UpatePartSearchComboBoxWithHistory("Search Part Description", comboBox1.SelectedIndex);

		}

		public bool searchingByPartNumber()
		{
			bool searchingParts = false;
			if (Properties.Settings.Default.SearchBy == "Part") searchingParts = true;
			return searchingParts;
		}

		public bool searchingByPartDescription()
		{
			bool searchingDescriptions = false;
			if (Properties.Settings.Default.SearchBy == "Description") searchingDescriptions = true;
			return searchingDescriptions;
		}




		private void ResetZonesChecks()
		{
			toolStripMenuItemZone1.Checked = false;
			toolStripMenuItemZone2.Checked = false;
			toolStripMenuItemZone3.Checked = false;
			toolStripMenuItemZone4.Checked = false;
			toolStripMenuItemZone5.Checked = false;
		}

		private void toolStripMenuItemZone1_Click(object sender, EventArgs e)
		{
			ProcessChecks(sender, e);
		}

		private void toolStripMenuItemZone2_Click(object sender, EventArgs e)
		{
			ProcessChecks(sender, e);
		}
		private void toolStripMenuItemZone3_Click(object sender, EventArgs e)
		{
			ProcessChecks(sender, e);
		}
		private void toolStripMenuItemZone4_Click(object sender, EventArgs e)
		{
			ProcessChecks(sender, e);
		}
		private void toolStripMenuItemZone5_Click(object sender, EventArgs e)
		{
			ProcessChecks(sender, e);
		}

		private void ProcessChecks(object sender, EventArgs e)
		{
			ResetZonesChecks();
			if  ( ((ToolStripMenuItem)sender).Checked)
			{
				((ToolStripMenuItem)sender).Checked = false;
			}
			else
			{
				((ToolStripMenuItem)sender).Checked = true;
			}

			int value = -1;
			switch (((ToolStripMenuItem)sender).Name)
			{
				case "toolStripMenuItemZone1":
					value = 1;
					break;
				case "toolStripMenuItemZone2":
					value = 2;
					break;
				case "toolStripMenuItemZone3":
					value = 3;
					break;
				case "toolStripMenuItemZone4":
					value = 4;
					break;
				case "toolStripMenuItemZone5":
					value = 5;
					break;
			}
			EnterpriseManagerControl.v8.Properties.Settings.Default.Zone = value;
			EnterpriseManagerControl.v8.Properties.Settings.Default.Save();
		}



		#endregion


		#region Tool Strips

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ResetPartSearchBox();
		}

		private void ResetPartSearchBox()
		{
			partSearchBox.Text = "";
			partSearchBox.Focus();

			partlistView.Items.Clear();
		}


		private void copyListToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string text = "";
				string tab = "\t";

				if (partlistView.Items.Count > 0)
				{
					for (int index = 0; index < partlistView.Items.Count; index++)
					{
						var item = this.partlistView.Items[index];
						text += "\n" + item.SubItems[0].Text + tab + item.SubItems[1].Text + tab + item.SubItems[2].Text + tab + item.SubItems[3].Text + tab + item.SubItems[7].Text;
					}
					Clipboard.SetText(text);
				}
			}
			catch (Exception exc)
			{
				Global.logger.Error("Copy problem from part listing. " + exc.ToString(), null, true);
			}
		}





		#endregion





	}
}
