/*
 * Pushes downloaded reference data into AmiBroker's database through its COM automation object,
 * which is created late-bound and used through dynamic. WriteAmiData first saves icb.txt next to
 * the running Broker executable. It then renames markets from a pipe-separated list and copies
 * per-ticker values from the form's hashStock dictionaries onto each stock before saving. Those
 * dictionaries are shared form state that must already be filled, keyed by the trimmed,
 * lower-cased ticker. Any exception is caught and dropped, so a failure before SaveDatabase ends
 * the method without saving.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace RenneBex
{
    public partial class DataFeedForm : Form
    {

        /// <summary>
        /// Update stock attributes in the AMIBroker database
        /// </summary>
        private void WriteAmiData()
        {
            try
            {
                Type objClassType;
                // GetTypeFromProgID returns null when the ProgID is not registered, so
                // CreateInstance then throws and the catch below ends the method.
                objClassType = Type.GetTypeFromProgID("Broker.Application");

                dynamic objBroker = Activator.CreateInstance(objClassType);

                // With no process named Broker, icb.txt is not downloaded at all; otherwise each
                // pass writes it to the folder of the first such process.
                Process[] pname = Process.GetProcessesByName("Broker");
                for (int i = 0; i < pname.Length; i++)
                {
                    var folderPath = Path.GetDirectoryName(Process.GetProcessesByName("Broker")[0].MainModule.FileName);
                    downloadFile("https://feed-provider.example/icb.txt", folderPath + "\\icb.txt");
                }

                dynamic ver = objBroker.Version;
                dynamic dbpath = objBroker.DatabasePath;
                dynamic stock = objBroker.Stocks;
                dynamic market = objBroker.Markets;

                // Split keeps empty entries so that position i in the list always renames market
                // i; for example "A||B" sets market 0 to "A", market 1 to an empty name and market
                // 2 to "B".
                string stMarket = DownloadString(URL_MARKET);

                var arrMarket = stMarket.Split(new string[] { "|" }, StringSplitOptions.None);


                for (int i = 0; i < arrMarket.Length; i++)
                {
                    market[i].Name = arrMarket[i];
                }

                    // Each ticker is trimmed and lower-cased before lookup, so the dictionaries
                    // must use keys in that same form; a ticker missing from a dictionary keeps
                    // its current value for that field.
                    for (int j = 0; j < stock.Count; j++)
                {
                    if (hashStockExchange.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        // int.Parse throws on a non-numeric exchange value, which stops the loop
                        // for all remaining stocks and skips SaveDatabase.
                        stock[j].MarketID = int.Parse(hashStockExchange[stock[j].Ticker.Trim().ToLower()]);
                    }

                    if (hashStockIcb.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].ICB = hashStockIcb[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockName.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].FullName = hashStockName[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockBookValuePerShare.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].BookValuePerShare = hashStockBookValuePerShare[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockForwardEPS.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].ForwardEPS = hashStockForwardEPS[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockEPS.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].EPS = hashStockEPS[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockEPSEstCurrentYear.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].EPSEstCurrentYear = hashStockEPSEstCurrentYear[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockEPSEstNextYear.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].EPSEstNextYear = hashStockEPSEstNextYear[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockEPSEstNextQuarter.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].EPSEstNextQuarter = hashStockEPSEstNextQuarter[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockProfitMargin.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].ProfitMargin = hashStockProfitMargin[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockReturnOnAssets.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].ReturnOnAssets = hashStockReturnOnAssets[stock[j].Ticker.Trim().ToLower()];
                    }

                    if (hashStockReturnOnEquity.ContainsKey(stock[j].Ticker.Trim().ToLower()))
                    {
                        stock[j].ReturnOnEquity = hashStockReturnOnEquity[stock[j].Ticker.Trim().ToLower()];
                    }



                }

                    // Reached only if every step above succeeded; the changes made to the stocks
                    // and markets are then written to the database.
                    objBroker.SaveDatabase();
            }
            catch (Exception)
            {
            }
        }

    }
}
