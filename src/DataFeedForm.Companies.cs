/*
 * Builds the form's list of instruments by downloading four feeds in turn (two JSON feeds with a
 * totalCount and a data array, then two comma-separated symbol lists) and turning each entry into
 * a Company. Along the way it fills the form's per-symbol lookup tables, keyed by lowercased
 * trimmed symbol; only the first feed fills the fundamental-value tables, while all four write an
 * exchange id into hashStockExchange. Each Company also gets an eodFileNumber computed from its id
 * or its position, with a separate base per feed. A network, parse or duplicate-key failure throws
 * out of the method and leaves the tables partly filled.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net;
using System.Text;

using System.Windows.Forms;
using RenneBex.objects;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenneBex
{
    public partial class DataFeedForm : Form
    {
        /// <summary>
        /// Downloads run synchronously on the calling thread, and the returned list keeps feed
        /// order: the company feed, the commodity feed, then the two symbol lists.
        /// </summary>
        public List<Company> getAllCompany()
        {
            var allCompanies = new List<Company>();
            // A folder change runs this again, so the tables filled by the last call are emptied.
            foreach (var table in new[] { hashStockExchange, hashStockIcb, hashStockName, hashStockBookValuePerShare, hashStockForwardEPS, hashStockEPS, hashStockEPSEstCurrentYear, hashStockEPSEstNextYear, hashStockEPSEstNextQuarter, hashStockProfitMargin, hashStockReturnOnAssets, hashStockReturnOnEquity }) table.Clear();
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                var jsonString = client.DownloadString(COMPANY_NAME_URL);
                dynamic allCompany = JObject.Parse(jsonString);
                var i = 0;
                // totalCount is reparsed on every pass, and the loop assumes data holds at least
                // that many entries.
                while (i < int.Parse(allCompany.totalCount.ToString()))
                {
                    string id = allCompany["data"][i]["id"].ToString();
                    // The id must be an integer string, since int.Parse throws otherwise; the
                    // parsed value only feeds the file-number formula below.
                    int  companyId = int.Parse(id);
                    string symbol = allCompany["data"][i]["symbol"].ToString();
                    string name = allCompany["data"][i]["company"].ToString();
                    string exchangeId = allCompany["data"][i]["stock_exchange_company_id"].ToString();
                    // The key is the lowercased, trimmed symbol. Add throws on a key already
                    // present, including one added by an earlier feed of this call.
                    this.hashStockExchange.Add(symbol.ToLower().Trim(),allCompany["data"][i]["stock_exchange_company_id"].ToString());
                    this.hashStockIcb.Add(symbol.ToLower().Trim(), allCompany["data"][i]["icb"].ToString());
                    this.hashStockName.Add(symbol.ToLower().Trim(), allCompany["data"][i]["company"].ToString());
                    this.hashStockBookValuePerShare.Add(symbol.ToLower().Trim(), allCompany["data"][i]["BookValuePerShare"].ToString());
                    this.hashStockForwardEPS.Add(symbol.ToLower().Trim(), allCompany["data"][i]["ForwardEPS"].ToString());
                    this.hashStockEPS.Add(symbol.ToLower().Trim(), allCompany["data"][i]["EPS"].ToString());
                    this.hashStockEPSEstCurrentYear.Add(symbol.ToLower().Trim(), allCompany["data"][i]["EPSEstCurrentYear"].ToString());
                    this.hashStockEPSEstNextYear.Add(symbol.ToLower().Trim(), allCompany["data"][i]["EPSEstNextYear"].ToString());
                    this.hashStockEPSEstNextQuarter.Add(symbol.ToLower().Trim(), allCompany["data"][i]["EPSEstNextQuarter"].ToString());
                    this.hashStockProfitMargin.Add(symbol.ToLower().Trim(), allCompany["data"][i]["ProfitMargin"].ToString());
                    this.hashStockReturnOnAssets.Add(symbol.ToLower().Trim(), allCompany["data"][i]["ReturnOnAssets"].ToString());
                    this.hashStockReturnOnEquity.Add(symbol.ToLower().Trim(), allCompany["data"][i]["ReturnOnEquity"].ToString());
                    // The three flags are all false here; the commodity feed sets the first, the
                    // CW_NAME_URL list the second and the PHAISINH_NAME_URL list the third.
                    Company company = new Company(id, symbol,  name, exchangeId, false, false, false);
                    // Ids above 100000 are shifted down: 100005 gives 5 + 3000 = 3005, while 42
                    // gives 42 + 256 = 298.
                    company.eodFileNumber = companyId > 100000? companyId-100000 + 3000: companyId + 256;
                    allCompanies.Add(company);
                    i++;
                }
            }
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                var jsonString = client.DownloadString(COMMODITY_NAME_URL);
                dynamic allCommodity = JObject.Parse(jsonString);
                var i = 0;
                while (i < int.Parse(allCommodity.totalCount.ToString()))
                {
                    string id = allCommodity["data"][i]["id"].ToString();
                    var companyId = int.Parse(id);
                    // A caret is prefixed, so symbol "X" becomes "^X" and its key is "^x".
                    string symbol = "^" + allCommodity["data"][i]["symbol"].ToString();
                    string name = allCommodity["data"][i]["company"].ToString();
                    // Commodities record only the fixed exchange id "5"; no fundamental tables are
                    // filled for them.
                    hashStockExchange.Add(symbol.ToLower().Trim(), "5");

                    Company company = new Company(id, symbol, name, "5", true, false, false);
                    // The file number is 4000 plus the raw id, so id 12 gives 4012.
                    company.eodFileNumber = 4000 + companyId;
                    allCompanies.Add(company);
                    i++;
                }
            }
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                var symbolList = client.DownloadString(CW_NAME_URL);
                // Empty entries are dropped, but whitespace around a symbol stays in its symbol
                // and name; only the table key is trimmed.
                var array = symbolList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < array.Length; i++)
                {
                    // The id is made up from the position, so the third symbol (i = 2) gets id
                    // 200002 and file number 5002.
                    var id = (200000 + i).ToString();
                    var symbol = array[i];
                    var name = array[i];
                    Company company = new Company(id, symbol, name, "6", false, true, false);
                    hashStockExchange.Add(symbol.ToLower().Trim(), "6");
                    company.eodFileNumber =5000+i;
                    allCompanies.Add(company);
                }
            }
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                var symbolList = client.DownloadString(PHAISINH_NAME_URL);
                var array = symbolList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < array.Length; i++)
                {
                    // Same scheme as the previous list with base 300000 and file numbers from
                    // 6000, so i = 0 gives id 300000 and file 6000.
                    var id = (300000 + i).ToString();
                    var symbol = array[i];
                    var name = array[i];
                    Company company = new Company(id, symbol, name, "7", false, false, true);
                    hashStockExchange.Add(symbol.ToLower().Trim(), "7");
                    company.eodFileNumber = 6000 + i;
                    allCompanies.Add(company);
                }
            }
            return allCompanies;
        }
    }
}
