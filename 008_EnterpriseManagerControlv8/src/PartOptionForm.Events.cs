/*
 * Drives the part-options form's user events and keeps its 3D/2D preview in step with the chosen
 * options. Backing up undoes the last chosen option: it removes that option's rows and graphics,
 * pops the processed-option stack, requeues the prior group, restores prices and, on the Fenvalor
 * path, rebuilds the selection and queries the end-point again. Swatch handlers map an
 * available-option row's image Tag to an entry in availableSwatchCollection and swatchList. Block
 * download methods feed DXF files into optionsPartPreviewControl. When a load finishes and the
 * replay was armed by ResetReplayIncomingOptionsState, the preview replays every selected option
 * in grid order. It tracks that work through ProcessingMultiGraphicParts, PreviewLoadedPart and
 * the two pending counters, which the wait loops poll before a snapshot is taken.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using Mitavan.Lib.UI;
using EnterpriseManagerControl.v8.Properties;

namespace EnterpriseManagerControl.v8
{
    public partial class PartOptionsForm
    {
        /// <summary>
        /// Undoes the most recent selection, using the last row of the selected grid as the option
        /// to remove and the top of OptionsProcessed as the group to return to. Any exception from
        /// a missing Tag, an empty stack or list, or a bad price label is caught below, and steps
        /// already done are not rolled back.
        /// </summary>
        private void backupbutton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no rows there is nothing to undo, so the button is disabled to stop further
                // attempts.
                if (selectedOptiondataGridView.Rows.Count == 0)
                {
                    this.backupbutton.Enabled = false;
                    Global.logger.Info("Backup operation skipped: no selected option rows are available.");
                    return;
                }

                // The handler is called with null sender and args, so it must not depend on them.
                buttonClearFilter_Click(null, null);
                ProcessingSingleOption = false;
                Global.logger.Info("Performing a backup operation.");

                // The last row's Tag is cast to PartOptions; a null Tag or null DrawingInformation
                // fails on the next use and ends in the catch block.
                PartOptions poBackup = (PartOptions)selectedOptiondataGridView.Rows[selectedOptiondataGridView.Rows.Count - 1].Tag;

                //remove last row. If the last row is a single message then remove two rows.
                if (selectedOptiondataGridView.Rows.Count > 0)
                {
                    if (poBackup.DrawingInformation.MultiGraphicPartsListing.Count > 0)
                    {
                        // The option's graphics leave the preview before its rows leave the grid,
                        // while poBackup still holds the parts listing.
                        optionsPartPreviewControl.RemoveDXF(poBackup.DrawingInformation.MultiGraphicPartsListing);
                    }

                    // An empty prompt skips the Contains check. Prompt itself must not be null.
                    if (poBackup.Prompt != "" && poBackup.Prompt.Contains(theApplication.CustomIndicator()))
                    {
                        selectedOptiondataGridView.Rows.RemoveAt(selectedOptiondataGridView.Rows.Count - 1); //RemoveLastRow
                        selectedOptiondataGridView.Rows.RemoveAt(selectedOptiondataGridView.Rows.Count - 1);
                    }
                    else
                        selectedOptiondataGridView.Rows.RemoveAt(selectedOptiondataGridView.Rows.Count - 1); //RemoveLastRow
                }

                // Cleared here because every branch below refills the available list for the
                // restored group.
                availableOptiondataGridView.Rows.Clear();

                // One pop moves back exactly one processed group, and that group becomes the
                // current one.
                ProcessedOption poOption = theApplication.OptionsProcessed.Pop();
                theApplication.currentOptionGroup = poOption.Group; // set current option group to prior option group

                // Only groups from the original list go back to the front of the queue, so the
                // restored group is processed before any group still pending.
                if (theApplication.OriginalOptionGroupList.Contains(theApplication.currentOptionGroup))
                {
                    theApplication.OptionGroupsToProcess.AddFirst(theApplication.currentOptionGroup);
                }

                Global.logger.Info("Reprocessing option group: " + theApplication.currentOptionGroup);

                //subtract
                upchargelabel.Text = Utilities.SubtractFromTotal(upchargelabel.Text, poBackup.Price);
                totalPriceLabel.Text = Utilities.GetSubTotal(theApplication.mfgInfo.PartInformation.ListPrice.ToString(), upchargelabel.Text);
                theApplication.mfgInfo.PartInformation.ListPrice = Convert.ToDouble(basePricelabel.Text);

                // Once back at the first original group there is nothing earlier to undo. An empty
                // original list throws here and is caught.
                if (theApplication.currentOptionGroup == theApplication.OriginalOptionGroupList[0])
                {
                    this.backupbutton.Enabled = false;
                }

                optionPromptlabel.ForeColor = default(System.Drawing.Color);
                BackingUp = true;

                // On the Fenvalor path the selection is rebuilt from scratch. The input file is
                // regenerated, both group lists are cleared and refilled from the remaining rows,
                // and the end-point is queried again for the next options.
                if (processingFenvalor == true)
                {
                    theApplication.CreateInputProcessFile(mfgInfo, fenvalorSelectedFeaturesXMLFile, false);
                    theApplication.OriginalOptionGroupList.Clear();
                    theApplication.OptionGroupsToProcess.Clear();

                    if (selectedOptiondataGridView.Rows.Count > 0)
                    {
                        for (int i = 0; i < selectedOptiondataGridView.Rows.Count; i++)
                        {
                            DataGridViewRow selectedRow = selectedOptiondataGridView.Rows[i];
                            PartOptions currentPartOption = new PartOptions();
                            // Rows whose Tag is null are skipped, so they add neither a group nor
                            // a feature.
                            currentPartOption = (PartOptions)selectedOptiondataGridView.Rows[i].Tag;
                            
                            if (currentPartOption != null)
                            {
                                theApplication.OriginalOptionGroupList.Add(currentPartOption.OptionGroup);
                                Fenvalor.XMLProcessor processor = new Fenvalor.XMLProcessor();
                                // Every row appends to the same selected-features XML file, so
                                // features accumulate in grid order before the end-point is
                                // called.
                                processor.AppendingSelectedFeature(fenvalorSelectedFeaturesXMLFile, currentPartOption.OptionGroup, currentPartOption.Code);
                            }
                        }
                        DisplayFenvalorProcessingPrompt();
                        Global.logger.Info("Connecting to Fenvalor end-point for part information ... ");
                        // The results file name passed here is the same one the next line reads
                        // the next options from.
                        String responseFromServer = ProcessEndPoint(fenvalorResultsFromProcessFileName, fenvalorSelectedFeaturesXMLFile);
                        Global.logger.Info("Finished collecting information from Fenvalor end-point. ");
                        List<PartOptions> currentPartOptionList = CollectFenvalorNextOptionList(fenvalorResultsFromProcessFileName, theApplication.OriginalOptionGroupList);
                        // The last remaining selected row anchors the next option list.
                        PopulateWithNextOption(((PartOptions)selectedOptiondataGridView.Rows[selectedOptiondataGridView.Rows.Count - 1].Tag), currentPartOptionList);
                    }
                    else
                    {
                        // With no rows left, the default features come from fenvalorXmlDocument.
                        // Only the first list is shown, and a null or empty result shows no
                        // options.
                        List<List<PartOptions>> optionList = GetFenvalorDefaultPartFeatures(fenvalorXmlDocument, true);
                        if(optionList is not null && optionList.Count > 0)
                            DisplayOptions(optionList[0]);
                        else
                            DisplayOptions(null);
                    }
                }
                else
                    DisplayOptions(null);
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with backup operation." + ex.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Shows the Prompt, Code and Description cells (columns 1 to 3) of the first selected row
        /// and changes nothing. Null cell values come out as empty text through the ?. operator.
        /// </summary>
        private void toolStripModifyOption_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = selectedOptiondataGridView.SelectedRows;
            if (selectedRows.Count == 0)
                return;
            DataGridViewRow tempRow = selectedRows[0];
            string rowData = "\nPrompt: " + tempRow.Cells[1].Value?.ToString();
            rowData += "\nCode: " + tempRow.Cells[2].Value?.ToString();
            rowData += "\nDescription: " + tempRow.Cells[3].Value?.ToString();
            MessageBox.Show("Will modify the selected option. " + rowData);
        }

        /// <summary>
        /// A right-click selects the row under the pointer so context actions apply to it.
        /// Afterwards, changeSingleOptionButton is enabled only when Fenvalor is not in use,
        /// exactly one row is selected, the pointer is on a row, and that row's first cell has no
        /// Tag.
        /// </summary>
        private void selectedOptiondataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hti = selectedOptiondataGridView.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                if (hti.RowIndex > -1)
                {
                    selectedOptiondataGridView.Rows[hti.RowIndex].Selected = true;
                }
            }
            if (selectedOptiondataGridView.Rows.Count > 0)
            {
                if (processingFenvalor == true)
                {
                    // In Fenvalor mode single-option changes are always disabled. When more than
                    // one row is selected in the other mode, the button is left as it was.
                    this.changeSingleOptionButton.Enabled = false;
                }
                else
                    if (selectedOptiondataGridView.SelectedRows.Count == 1)
                    {
                        if (hti.RowIndex < 0)
                            this.changeSingleOptionButton.Enabled = false;
                        else
                        {
                            if (selectedOptiondataGridView.Rows[hti.RowIndex].Cells[0].Tag == null)
                                this.changeSingleOptionButton.Enabled = true;
                            else
                                this.changeSingleOptionButton.Enabled = false;
                        }
                    }
            }
        }

        /// <summary>
        /// Reuses the accept handler with record set to 1 and a null sender, so the accept path
        /// must not read the sender.
        /// </summary>
        private void nextRecordButton_Click(object sender, EventArgs e)
        {
            EnterpriseManagerControl.v8.CatalogReaderControl.RecordProcessArgs ra = new EnterpriseManagerControl.v8.CatalogReaderControl.RecordProcessArgs();
            ra.record = 1;
            acceptButton_Click(null, ra);
        }

        /// <summary>
        /// Loads a finished DXF block into the preview. An empty path or a missing file is ignored.
        /// Loading happens only while the previewer is enabled and PriceLine is 0.
        /// </summary>
        private void DownloadBlockFinished(string dxffile)
        {
            try
            {
                if (dxffile.Length == 0) return;
                if (!System.IO.File.Exists(dxffile)) return;

                Global.logger.Info("Block download finished for:  : " + dxffile);

                if ((theApplication.disablePartPreviewer == false) && (mfgInfo.PartInformation.PriceLine == 0))
                {
                    Global.logger.Info("Loading " + dxffile + " in part options previewer: " + mfgInfo.Code + " : "+ mfgInfo.CatalogInfo.Code + " : " +  mfgInfo.PartInformation.Name);

                    bool layouts = true;
                    // The preview image path comes from the DXF path: "C:\blocks\part.dxf" becomes
                    // "C:\blocks\part.png". Replace is case-sensitive, so "PART.DXF" stays
                    // unchanged and the image name equals the DXF name.
                    string imagefilename = dxffile.Replace(".dxf", ".png");

                    Global.logger.Info("Starting load of: " + dxffile);
                    optionsPartPreviewControl.OpenDXF(mfgInfo.Name, mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.Code, dxffile, layouts, imagefilename);
                    Global.logger.Info("Finished loading: " + dxffile);

                    mfgInfo.PartInformation.ImageInformation.ImageName = imagefilename;
                    mfgInfo.PartInformation.DXFFile = dxffile;

                    Global.logger.Info("Part options open block processing. " + dxffile);
                }
            }
            catch (Exception ex)
            {
                // Load failures are logged at Info level and not rethrown, so the caller never
                // sees them.
                Global.logger.Info("Open block finished error:" + ex.ToString() +":"+ dxffile);
            }
        }

        /// <summary>
        /// Handles a failed block download. It releases one pending replay download and resets the
        /// preview to the no-part image. It also re-enables the accept and next buttons so the user
        /// is not left waiting on a load that will not come.
        /// </summary>
        private void DownloadBlockError(string errorCode, string message)
        {
            try
            {
                // The guard keeps the counter from going below zero. Without this decrement,
                // WaitForReplayOptionGraphics would wait out its full timeout for a download that
                // failed.
                if (m_pendingReplayMultiGraphicDownloads > 0)
                {
                    m_pendingReplayMultiGraphicDownloads--;
                    Global.logger.Info("Replay multi-graphic download dequeued due to block error. Pending downloads: " + m_pendingReplayMultiGraphicDownloads.ToString());
                }

                Global.logger.Warn("Block load error: " + errorCode + " : " + message + " : " + mfgInfo.PartInformation.Name + " : " + mfgInfo.CatalogInfo.Code, false, "Warning");
                optionsPartPreviewControl.ClearViewport("");
                this.optionsPartPreviewControl.Refresh();
                mfgInfo.PartInformation.ImageInformation.ImageName = Utilities.NoPartImageExist;
                mfgInfo.PartInformation.DXFFile = "";
                optionsPartPreviewControl.ShowNoPartAvailableImage();
                nextRecordButton.Enabled = true;
                acceptButton.Enabled = true;
                acceptButton.Select();
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems processing block download error information." + ex.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Position is saved only when a resize or move ends, not on every intermediate step.
        /// </summary>
        private void PartOptionsForm_ResizeEnd(object sender, EventArgs e)
        {
             StoreWindowPosition();
        }

        /// <summary>
        /// Settings.Save writes the maximized flag and DesktopBounds to user settings right away,
        /// so they survive a crash.
        /// </summary>
        private void StoreWindowPosition()
        {
            Settings.Default.IsMaximized = (WindowState == FormWindowState.Maximized);
            Settings.Default.WindowPosition = DesktopBounds;

            Settings.Default.Save();
        }

        /// <summary>
        /// A saved maximized state wins. Otherwise the saved bounds are reused only if they overlap
        /// some screen's working area, so a window saved on a monitor that is no longer attached
        /// opens centered instead of off-screen.
        /// </summary>
        private void RestoreFormPositioning()
        {
            System.Drawing.Rectangle savedBounds = Settings.Default.WindowPosition;
            bool savedMaximizedState = Settings.Default.IsMaximized;

            // Restore maximized state first if previously saved as maximized
            if (savedMaximizedState)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                // Check both location AND resolution constraints
                if (Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(savedBounds)))
                {
                    // Location is honored when the form is shown only if StartPosition is Manual.
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = savedBounds.Location;
                    // The saved size is passed through DPI.GetScreenSize with this window's handle
                    // rather than applied as stored.
                    this.Size = DPI.GetScreenSize(this.Handle, savedBounds.Size);
                    this.WindowState = FormWindowState.Normal;
                }
                else
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                    this.WindowState = FormWindowState.Normal;
                }
            }
        }
        private void availableOptiondataGridView_Click(object sender, EventArgs e)
        {
            ProcessSwatchForSelectedRow();
        }

        /// <summary>
        /// Shows the swatch for a row given by index, as the hover handler does. Cell 0 holds an
        /// Image whose Tag is the source file name, used as the key into availableSwatchCollection.
        /// The entry's ListIndex then selects the picture in swatchList.
        /// </summary>
        private void ProcessSwatchForRow(int in_RowIndex)
        {
            try
            {
                DataGridViewRow currentRow = availableOptiondataGridView.Rows[in_RowIndex];
                if (currentRow.Cells[0].Value != null)
                {
                    System.Drawing.Image dgvImage = (System.Drawing.Image)currentRow.Cells[0].Value;
                    if (dgvImage.Tag != null)
                    {
                        string sourceFileName = (string)dgvImage.Tag;
                        // The blank swatch name shows the NoSwatchAvailable text and clears the
                        // picture instead of looking up a swatch.
                        if (sourceFileName == blankSwatchName)
                        {
                            swatchLabelName.Text = NoSwatchAvailable;
                            swatchPictureBox.Image = null;
                            return;
                        }
                        ImageData swatchImageData = availableSwatchCollection[sourceFileName];
                        if (swatchImageData != null)
                        {
                            Global.logger.Info("Viewing swatch image: " + swatchImageData.ImageName);
                            swatchPictureBox.Image = this.swatchList.Images[swatchImageData.ListIndex];
                            // For a blank-named entry the picture is set but the label keeps its
                            // previous text.
                            if (swatchImageData.ImageName != blankSwatchName)
                            {
                                swatchLabelName.Text = swatchImageData.ImageName;
                            }
                        }
                    }
                }
            }
            catch (SystemException ex)
            {
                // Cast and index failures are logged as errors here, while
                // ProcessSwatchForSelectedRow logs the same failures as warnings.
                Global.logger.Error("Exception: " + ex.ToString(), null, true, "Error");
            }
        }
        /// <summary>
        /// Same swatch lookup as ProcessSwatchForRow, but only when exactly one row is selected,
        /// and it uses CurrentRow instead of an index.
        /// </summary>
        private void ProcessSwatchForSelectedRow()
        {
            try
            {
                DataGridViewSelectedRowCollection selectedrows = availableOptiondataGridView.SelectedRows;
                if (selectedrows.Count == 1)
                {
                    DataGridViewRow currentRow = availableOptiondataGridView.CurrentRow;
                    if (currentRow.Cells[0].Value != null)
                    {
                        System.Drawing.Image dgvImage = (System.Drawing.Image)currentRow.Cells[0].Value;
                        if (dgvImage.Tag != null)
                        {
                            string sourceFileName = (string)dgvImage.Tag;
                            if (sourceFileName == blankSwatchName)
                            {
                                swatchLabelName.Text = NoSwatchAvailable;
                                swatchPictureBox.Image = null;
                                return;
                            }
                            ImageData swatchImageData = availableSwatchCollection[sourceFileName];
                            if (swatchImageData != null)
                            {
                                Global.logger.Info("Viewing swatch image: " + swatchImageData.ImageName);
                                swatchPictureBox.Image = this.swatchList.Images[swatchImageData.ListIndex];
                                if (swatchImageData.ImageName != blankSwatchName)
                                {
                                    swatchLabelName.Text = swatchImageData.ImageName;
                                }
                            }
                        }
                    }
                }
            }
            catch (SystemException ex)
            {
                Global.logger.Warn("Exception: " + ex.ToString(), false, "Warning");
            }
        }

        /// <summary>
        /// The Font(Font, FontStyle) constructor sets the style to exactly the given value, so
        /// italic or underline on the control is dropped in both branches.
        /// </summary>
        private void ToggleBoldText(ref Control inControl, bool toggle)
        {
            if (toggle)
            {
                inControl.Font = new System.Drawing.Font(inControl.Font, System.Drawing.FontStyle.Bold);
            }
            else
            {
                inControl.Font = new System.Drawing.Font(inControl.Font, System.Drawing.FontStyle.Regular);
            }
        }


        /// <summary>
        /// Enter is taken in PreviewKeyDown, before the grid moves to the next row. It clears the
        /// swatch and runs the double-click path with null event args.
        /// </summary>
        private void availableOptiondataGridView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ResetSwatchInformation();
                availableOptiondataGridView_DoubleClick(sender, null);
            }
        }

        /// <summary>
        /// Uses KeyUp so the current row has already moved when the swatch is refreshed.
        /// </summary>
        private void availableOptiondataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up
                || e.KeyCode == Keys.Down)
            {
                ProcessSwatchForSelectedRow();
            }
        }

        /// <summary>
        /// Finds the part's MAIN multi-graphic base block. If it names a 3D drawing, DXFFile is
        /// cleared, which forces a download. A DXF already on disk is loaded directly; otherwise
        /// the 3D block is requested, or the no-part image is shown when no drawing exists.
        /// </summary>
        public void DownloadBlockInformation()
        {
            try
            {
                MultiGraphicInformation basemgi = theApplication.catalogs.GetPartMultiGraphicBaseBlock(mfgInfo.PartInformation.Name, mfgInfo.CatalogInfo.ID, "MAIN");
                BaseMultiGraphicExist = false;
                if (basemgi.Drawing3D != "") //Main 3D drawing
                {
                    mfgInfo.PartInformation.Drawing3D = basemgi.Drawing3D; //Main 3D drawing (render).
                    mfgInfo.PartInformation.DXFFile = "";
                    BaseMultiGraphicExist = true;
                }

                // File.Exists returns false for an empty path, so clearing DXFFile above always
                // leads to the download branch.
                if (System.IO.File.Exists(mfgInfo.PartInformation.DXFFile))
                {
                    DownloadBlockFinished(mfgInfo.PartInformation.DXFFile);
                }
                else
                {
                    Global.logger.Info("Acquiring block for: " + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + ":" + mfgInfo.PartInformation.Name);
                    Global.logger.Info("MFG ID: " + mfgInfo.ID.ToString() + " : 3D Block name: " + mfgInfo.PartInformation.Drawing3D);

                    if (mfgInfo.PartInformation.Drawing3D != "")
                    {
                        Global.logger.Info("MFG ID: " + mfgInfo.ID.ToString() + " : 3D Block name: " + mfgInfo.PartInformation.Drawing3D);
                        // This will donwload all blocks
                        downLoader.GetBlock(mfgInfo.ID.ToString(), mfgInfo.PartInformation.Drawing3D, theApplication.m_useRemoteBlockData, true);
                    }
                    else
                    {
                        Global.logger.Info("No 3D block exist for: " + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + ":" + mfgInfo.PartInformation.Name);
                        mfgInfo.PartInformation.DXFFile = "";
                        mfgInfo.PartInformation.ImageInformation.ImageName = Utilities.NoPartImageExist;
                        optionsPartPreviewControl.ShowNoPartAvailableImage();
                    }
                }
            }
            catch (SystemException ex)
            {
                Global.logger.Error("Error acquiring block information for: " + ex.ToString() + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + ":" + mfgInfo.PartInformation.Name, null, true, "Error");
            }
        }

        /// <summary>
        /// Builds and downloads the graphics for one option. It chains through Mgtr2MtgnReference:
        /// the option keeps the reference left by the previous option as its MGTN, and the new MGTR
        /// replaces it for the next one. Options must therefore be processed in selection order.
        /// </summary>
        private void DownloadMultiGraphicsForOption(PartOptions partOption)
        {
            try
            {
                //Based per Option, this will store a link/reference to the current MGTN
                partOption.DrawingInformation.MGTN = Mgtr2MtgnReference;
                MultiGraphicInformation multigraphicinfo = GetMultiGraphicInfo(mfgInfo, partOption);

                //Updating the base 3D render if applicable for the next sequence
                Mgtr2MtgnReference = multigraphicinfo.MGTR;
                // An empty MGTR ends the chain, so the current parts lists are cleared before new
                // ones are fetched.
                if (string.IsNullOrEmpty(Mgtr2MtgnReference))
                {
                    partsListForMultiGraphics3D?.Clear();
                    partsListForMultiGraphics2D?.Clear();
                }

                //Retrieving the render 3D list (MAIN)
                partsListForMultiGraphics3D = GetMultiGraphicPartsList3D(multigraphicinfo);
                partsListForMultiGraphics2D = GetMultiGraphicPartsList2D(multigraphicinfo);

                DownloadMultiGraphicBlockInformation(partsListForMultiGraphics3D);
                DownloadMultiGraphicBlockInformation(partsListForMultiGraphics2D, false);

                // 3D build-up parts are merged into this option's listing and then cleared, so
                // they are not carried into the next option.
                if (m_dxf3DBuildUpPartsListing.Count > 0) // Check for 3D buildups
                {
                    multigraphicinfo.MultiGraphicPartsListing.AddRange(m_dxf3DBuildUpPartsListing);
                    m_dxf3DBuildUpPartsListing.Clear();
                }

                // The option gets a copy made by the MultiGraphicInformation constructor, while
                // globalMultigraphicInfo keeps the instance built here.
                partOption.DrawingInformation = new MultiGraphicInformation(multigraphicinfo);
                globalMultigraphicInfo = multigraphicinfo;
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems downloading multi graphics for option " + partOption?.Code + "." + ex.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Requests every block named by the keys of the list in one call. An empty list returns
        /// early and leaves ProcessingMultiGraphicParts unchanged.
        /// </summary>
        private void DownloadMultiGraphicBlockInformation(List<KeyValuePair<string, string>> in_blockList, bool is3D = true)
        {
            try
            {
                if (in_blockList.Count == 0)
                    return;
                System.Collections.ArrayList blockNames = new System.Collections.ArrayList();

                for (int i = 0; i < in_blockList.Count; i++)
                {
                    blockNames.Add(in_blockList[i].Key);
                }

                // Set before the request so the wait loops treat multi-graphic work as in
                // progress.
                ProcessingMultiGraphicParts = true;

                Global.logger.Info("Acquiring multiple blocks for: " + mfgInfo.PartInformation.Name);
                if (blockNames.Count > 0)
                {
                    if (m_replayingIncomingOptionsInPreview)
                    {
                        // Counted once per call, not per block. DownloadBlockError decrements it,
                        // and WaitForReplayOptionGraphics polls it.
                        m_pendingReplayMultiGraphicDownloads++;
                        Global.logger.Info("Replay multi-graphic download queued. Pending downloads: " + m_pendingReplayMultiGraphicDownloads.ToString());
                    }

                    // This will download all secondary blocks. 
                    downLoader.GetBlocks(mfgInfo.ID.ToString(), blockNames, theApplication.m_useRemoteBlockData, is3D);
                }
                else
                {
                    Global.logger.Warn("No blocks exist for: " + mfgInfo.PartInformation.Name, false, "Warning");
                    ProcessingMultiGraphicParts = false;
                    partsListForMultiGraphics3D?.Clear();
                    partsListForMultiGraphics2D?.Clear();
                }

                Global.logger.Info("Finished processing multiple block download. ");
            }
            catch (SystemException ex)
            {
                Global.logger.Error("Error acquiring multiple block information for: " + ex.ToString() + mfgInfo.Code + " : " + mfgInfo.CatalogInfo.Code + ":" + mfgInfo.PartInformation.Name, null, true, "Error");
            }
        }

        /// <summary>
        /// Finishes a preview load. It consumes one pending replay load if any, applies layers and
        /// then per-row materials, re-enables the buttons and marks the part as loaded. Only a load
        /// outside a replay can start the replay, which keeps loads during a replay from starting
        /// another.
        /// </summary>
        private void optionsPartPreviewControl_OpenDXF_Complete(bool _bool)
        {
            try
            {
                bool isReplayingPreview = false;
                if (m_pendingReplayPreviewLoads > 0)
                {
                    m_pendingReplayPreviewLoads--;
                    isReplayingPreview = true;
                    Global.logger.Info("Replay preview load completed. Pending loads: " + m_pendingReplayPreviewLoads.ToString());
                }

                // ApplyLayersAndMaterialstoPart has to be come first because this will turn
                // off all layers that are packages and will set the main render to the
                // material selected.
                theApplication.ApplyLayersAndMaterialstoPart(ref optionsPartPreviewControl);
                if (selectedOptiondataGridView.Rows.Count > 0)
                {
                    // Per-option materials are applied only when PriceLine is 0, one call per
                    // selected row in grid order.
                    if (mfgInfo.PartInformation.PriceLine == 0) // Binary option and not custom.
                    {
                        for (int i = 0; i < selectedOptiondataGridView.Rows.Count; i++)
                        {
                            ApplyMaterialForOption(i);
                        }
                    }
                }

                nextRecordButton.Enabled = true;
                acceptButton.Enabled = true;
                acceptButton.Select();
                PreviewLoadedPart = true;

                Global.logger.Info("Options part previewer loading complete for: " + mfgInfo.PartInformation.DXFFile);
                if (!isReplayingPreview)
                {
                    TryReplayIncomingOptionsInPreview();
                }
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems with Open DXF complete operation. " + ex.ToString(), null, true, "Error");
            }
        }

        /// <summary>
        /// Example: with OptionsProvided true, PriceLine 2 and Reoption 1, the new-workflow test
        /// passes, so the result is true if the previewer is enabled and the caller is ProjectSpec.
        /// A null application or part info returns false.
        /// </summary>
        private bool ShouldReplayIncomingOptionsInPreview()
        {
            if (theApplication == null || mfgInfo == null)
                return false;

            bool isProjectSpecAppByCallingMode = (theApplication.CallingApplication == EnterpriseManagerControl.v8.CatalogReaderControl.CallingApplicationEnum.ProjectSpec);
            bool isOldWorkFlow = OptionsProvided && mfgInfo.PartInformation.PriceLine == 0;
            bool isNewWorkFlow = OptionsProvided && mfgInfo.PartInformation.Reoption == 1;

            return !theApplication.disablePartPreviewer && isProjectSpecAppByCallingMode && (isOldWorkFlow || isNewWorkFlow);
        }

        /// <summary>
        /// Arms or disarms the replay and zeroes every counter and flag it uses. It also clears the
        /// parts lists and the MGTR chain so a new part starts with no carried-over graphics. The
        /// default argument disarms.
        /// </summary>
        private void ResetReplayIncomingOptionsState(bool shouldReplayIncomingOptionsInPreview = false)
        {
            m_shouldReplayIncomingOptionsInPreview = shouldReplayIncomingOptionsInPreview;
            m_incomingOptionsPreviewReplayApplied = false;
            m_replayingIncomingOptionsInPreview = false;
            m_pendingReplayMultiGraphicDownloads = 0;
            m_pendingReplayPreviewLoads = 0;
            ProcessingMultiGraphicParts = false;
            partsListForMultiGraphics3D?.Clear();
            partsListForMultiGraphics2D?.Clear();
            m_dxf3DBuildUpPartsListing?.Clear();
            globalMultigraphicInfo = null;
            Mgtr2MtgnReference = "";
        }

        /// <summary>
        /// Replays the selected options once per armed session. It returns early if not armed,
        /// already applied or already running. Before the main part has loaded it returns without
        /// marking the replay applied, so a later load completion can try again.
        /// </summary>
        private void TryReplayIncomingOptionsInPreview()
        {
            try
            {
                if (!m_shouldReplayIncomingOptionsInPreview || m_incomingOptionsPreviewReplayApplied || m_replayingIncomingOptionsInPreview)
                    return;

                if (!PreviewLoadedPart)
                    return; // This will avoid storing the main model empty and on the root node.

                // No selected rows means nothing to replay, so it is marked applied and readiness
                // checks stop waiting.
                if (selectedOptiondataGridView.Rows.Count == 0)
                {
                    m_pendingReplayMultiGraphicDownloads = 0;
                    m_pendingReplayPreviewLoads = 0;
                    m_incomingOptionsPreviewReplayApplied = true;
                    Global.logger.Info("Skipped replay of incoming options because no selected options exist.");
                    return;
                }

                m_replayingIncomingOptionsInPreview = true;
                m_pendingReplayMultiGraphicDownloads = 0;
                m_pendingReplayPreviewLoads = 0;
                int replayedCount = 0;

                Global.logger.Info("Replaying incoming options in previewer for ProjectSpec.");
                for (int i = 0; i < selectedOptiondataGridView.Rows.Count; i++)
                {
                    // Rows with no PartOptions Tag or an empty option are skipped and not counted.
                    PartOptions partOption = selectedOptiondataGridView.Rows[i].Tag as PartOptions;
                    if (partOption == null || partOption.isEmpty())
                        continue;

                    ApplyMaterialForOption(i);
                    DownloadMultiGraphicsForOption(partOption);
                    // Each option's downloads are waited for before the next begins, because the
                    // next option's MGTN depends on the MGTR this one sets.
                    WaitForReplayOptionGraphics();

                    replayedCount++;
                }

                // Set only after the loop finishes. After an exception it stays false, and the
                // finally block still clears the in-progress flag.
                m_incomingOptionsPreviewReplayApplied = true;
                Global.logger.Info("Completed replay of incoming options in previewer. Count: " + replayedCount.ToString());
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problems replaying incoming options in previewer. " + ex.ToString(), null, true, "Error");
            }
            finally
            {
                m_replayingIncomingOptionsInPreview = false;
            }
        }

        /// <summary>
        /// Polls every 10 ms, pumping messages with Application.DoEvents so callbacks on the UI
        /// thread can clear the flag and counters. Other UI events can also run during the wait. It
        /// gives up after 30000 ms of counted sleep, which is 3000 iterations, even if work
        /// remains; real elapsed time can be longer.
        /// </summary>
        private void WaitForReplayOptionGraphics()
        {
            const int timeoutMilliseconds = 30000;
            int waitedMilliseconds = 0;

            while ((ProcessingMultiGraphicParts
                || m_pendingReplayMultiGraphicDownloads > 0
                || m_pendingReplayPreviewLoads > 0)
                && waitedMilliseconds < timeoutMilliseconds)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                waitedMilliseconds += 10;
            }

            if (waitedMilliseconds > 0)
            {
                Global.logger.Info("Waited for replay option graphics. Milliseconds: "
                    + waitedMilliseconds.ToString()
                    + " Pending downloads: " + m_pendingReplayMultiGraphicDownloads.ToString()
                    + " Pending loads: " + m_pendingReplayPreviewLoads.ToString());
            }
        }

        /// <summary>
        /// Without an armed replay a snapshot is ready at once. With one, it waits for the loaded
        /// part, a finished replay and no pending downloads or loads.
        /// </summary>
        private bool IsPreviewSnapshotReadyForOptionAll()
        {
            if (!m_shouldReplayIncomingOptionsInPreview)
                return true;

            if (!PreviewLoadedPart)
                return false;

            if (!m_incomingOptionsPreviewReplayApplied)
                return false;

            if (m_replayingIncomingOptionsInPreview)
                return false;

            if (ProcessingMultiGraphicParts)
                return false;

            if (m_pendingReplayMultiGraphicDownloads > 0)
                return false;

            if (m_pendingReplayPreviewLoads > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Waits up to 30000 ms for IsPreviewSnapshotReadyForOptionAll, pumping messages like the
        /// replay wait.
        /// </summary>
        private void WaitForPreviewSnapshotReadinessForOptionAll()
        {
            const int timeoutMilliseconds = 30000;
            int waitedMilliseconds = 0;

            // With an armed replay but no loaded part, the readiness check can never pass.
            // Skipping here when nothing is loaded or pending avoids burning the full timeout.
            if (!PreviewLoadedPart
                && string.IsNullOrWhiteSpace(mfgInfo.PartInformation.DXFFile)
                && !m_replayingIncomingOptionsInPreview
                && !ProcessingMultiGraphicParts
                && m_pendingReplayMultiGraphicDownloads == 0
                && m_pendingReplayPreviewLoads == 0)
            {
                Global.logger.Info("Skipped preview snapshot readiness wait because no preview is loaded and no preview work is pending.");
                return;
            }

            while (!IsPreviewSnapshotReadyForOptionAll() && waitedMilliseconds < timeoutMilliseconds)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                waitedMilliseconds += 10;
            }

            if (waitedMilliseconds > 0)
            {
                Global.logger.Info("Waited for preview snapshot readiness before image generation. Milliseconds: " + waitedMilliseconds.ToString());
            }
        }

        /// <summary>
        /// Hovering over the swatch column shows that row's swatch. The bounds check keeps the
        /// index passed to ProcessSwatchForRow valid.
        /// </summary>
        private void availableOptiondataGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0
                && e.RowIndex < availableOptiondataGridView.Rows.Count)
            {
                if (e.ColumnIndex == 0)
                {
                    ProcessSwatchForRow(e.RowIndex);
                }
            }
        }

        private void availableOptiondataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            // Pages are not loaded while the thumb is being dragged, only on other vertical scroll
            // events such as step scrolls or releasing the thumb.
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && e.Type != ScrollEventType.ThumbTrack)
            {
                // We do not need the return value at this point, so just call it without assigning
                LoadNextAvailableOptionsPage(false);
            }
        }

        /// <summary>
        /// Replaces the form's mfgInfo with the processed copy of theApplication.mfgInfo. If
        /// processing throws, the assignment never happens and mfgInfo keeps its previous value.
        /// </summary>
        private void ProcessIncomingOptions()
        {
            try
            {
                mfgInfo = PartProcessIncomingOptions(false, theApplication.mfgInfo);
            }
            catch (Exception ex)
            {
                Global.logger.Error("Incoming option processing error: " + ex.ToString(), null, true, "Error");
            }
        }
    }
}
