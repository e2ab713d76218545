using Mitavan.Lib.UI;
using C1.Win.FlexGrid;
using PartPreview;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public partial class PartOptionsForm : DefaultForm
    {
        private void ProcessFilter(string filterValue)
        {
            try
            {
                // convert the incoming filter string to lower case to make search string case insensitive
                filterValue = filterValue?.Trim().ToLower() ?? string.Empty;

                if (m_currentAvailablePartOptions.Count > AvailableOptionsPageSize)
                {
                    if (string.IsNullOrWhiteSpace(filterValue))
                    {
                        ReloadAvailableOptionsWithPaging(new List<PartOptions>(m_currentAvailablePartOptions));
                        return;
                    }

                    bool IsPriceComparison = false;
                    double priceValue = 0;
                    string operatorPart = string.Empty;

                    if (filterValue.StartsWith("<=") || filterValue.StartsWith(">=") || filterValue.StartsWith("<") || filterValue.StartsWith(">"))
                    {
                        IsPriceComparison = true;
                        operatorPart = filterValue.StartsWith("<=") || filterValue.StartsWith(">=") ? filterValue.Substring(0, 2) : filterValue.Substring(0, 1);
                        IsPriceComparison = double.TryParse(filterValue.Substring(operatorPart.Length).Trim(), out priceValue);
                    }

                    List<PartOptions> filteredOptions = new List<PartOptions>();
                    foreach (var option in m_currentAvailablePartOptions)
                    {
                        if (option == null)
                        {
                            continue;
                        }

                        string code = option.Code?.ToLower();
                        string description = option.Description?.ToLower();
                        string priceValueText = processingFenvalor ? ShowUpchargesTBD(option.Price) : option.Price;

                        bool codeMatch = code != null && code.Contains(filterValue);
                        bool descriptionMatch = description != null && description.Contains(filterValue);
                        bool priceMatch = false;

                        if (IsPriceComparison && double.TryParse(priceValueText, out double parsedPriceValue))
                        {
                            priceMatch = MatchesPriceComparison(parsedPriceValue, operatorPart, priceValue);
                        }
                        else if (priceValueText != null)
                        {
                            priceMatch = priceValueText.ToLower().Contains(filterValue);
                        }

                        if (codeMatch || descriptionMatch || priceMatch)
                        {
                            filteredOptions.Add(option);
                        }
                    }

                    ReloadAvailableOptionsWithPaging(filteredOptions);
                    return;
                }

                if (string.IsNullOrWhiteSpace(filterValue))
                {
                    // if no filter is applied, show all rows
                    foreach (DataGridViewRow row in availableOptiondataGridView.Rows)
                    {
                        row.Visible = true;
                    }
                    return;
                }

                bool isRowPriceComparison;
                double priceValueForComparison;
                string currentOperator;

                isRowPriceComparison = false;
                priceValueForComparison = 0;
                currentOperator = "";

                if (filterValue.StartsWith("<") || filterValue.StartsWith(">") || filterValue.StartsWith("<=") || filterValue.StartsWith(">="))
                {
                    isRowPriceComparison = true;
                    if (filterValue.StartsWith("<="))
                    {
                        currentOperator = "<=";
                        isRowPriceComparison = double.TryParse(filterValue.Substring(2).Trim(), out priceValueForComparison);
                    }
                    else if (filterValue.StartsWith(">="))
                    {
                        currentOperator = ">=";
                        isRowPriceComparison = double.TryParse(filterValue.Substring(2).Trim(), out priceValueForComparison);
                    }
                    else if (filterValue.StartsWith("<"))
                    {
                        currentOperator = "<";
                        isRowPriceComparison = double.TryParse(filterValue.Substring(1).Trim(), out priceValueForComparison);
                    }
                    else if (filterValue.StartsWith(">"))
                    {
                        currentOperator = ">";
                        isRowPriceComparison = double.TryParse(filterValue.Substring(1).Trim(), out priceValueForComparison);
                    }
                }

                foreach (DataGridViewRow row in availableOptiondataGridView.Rows)
                {
                    if (row.IsNewRow) continue;

                    string cellValueCode = row.Cells["OptionCode"].Value?.ToString().ToLower();
                    string cellValueDescription = row.Cells["OptionDescription"].Value?.ToString().ToLower();
                    string cellValuePrice = row.Cells["ListPrice"].Value?.ToString();

                    bool codeMatch = cellValueCode != null && cellValueCode.Contains(filterValue);
                    bool descriptionMatch = cellValueDescription != null && cellValueDescription.Contains(filterValue);
                    bool priceMatch = false;

                    if (isRowPriceComparison && double.TryParse(cellValuePrice, out double parsedPrice))
                    {
                        switch (currentOperator)
                        {
                            case "<":
                                priceMatch = parsedPrice < priceValueForComparison;
                                break;
                            case ">":
                                priceMatch = parsedPrice > priceValueForComparison;
                                break;
                            case "<=":
                                priceMatch = parsedPrice <= priceValueForComparison;
                                break;
                            case ">=":
                                priceMatch = parsedPrice >= priceValueForComparison;
                                break;
                        }
                    }
                    else
                    {
                        priceMatch = cellValuePrice != null && cellValuePrice.ToLower().Contains(filterValue);
                    }

                    row.Visible = codeMatch || descriptionMatch || priceMatch;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error filtering rows: " + ex.Message);
            }
        }

        private void buttonClearFilter_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in availableOptiondataGridView.Rows)
                {
                    row.Visible = true;
                }

                textBoxFilter.Text = "";
            }
            catch (Exception ex)
            {
                Global.logger.Error("Problem with clearing filter. " + ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
