/*
 * Builds a coin-gift link from UI fields. The id, the coin count and a start and end date are
 * joined with pipes after a "mon" prefix, encrypted with Crypto under CpKey, and placed in a query
 * parameter. clickDecrypt encrypts the same fields and decrypts them straight back for display.
 * checkDate uses splitByParts to read six-digit date strings in year, day, month order.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class EncryptDecrypt : MonoBehaviour
{
    private const string CpKey = "REPLACE_WITH_KEY";

    public Text textInput;
    public InputField textOutput;
    public Text coins;
    public Text id;
    public Text InitDay, EndDay, InitMonth, EndMonth, InitYear, EndYear;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void clickEncrypt()
    {
        // Each date is written as year, day, month in that order, so 18, 10 and 05 give "181005",
        // the layout checkDate expects.
        string inPart = InitYear.text + InitDay.text + InitMonth.text;
        string endPart = EndYear.text + EndDay.text + EndMonth.text;

        // Crypto.Encrypt is called once for the log and again for the output field; both calls
        // encrypt the same plaintext.
        Debug.Log("Output Crypto https://links.example/anRM?pid=null&af_sub1="
                                   +Crypto.Encrypt("mon" + id.text + "|" + coins.text + "|" + inPart + "|" + endPart, CpKey) + "&af_dp=woolyblast&af_web_dp=http%3A%2F%2Fgame.example");
        textOutput.text = "https://links.example/anRM?pid=null&af_sub1="
                                   + Crypto.Encrypt("mon" + id.text + "|" + coins.text + "|" + inPart + "|" + endPart, CpKey) + "&af_dp=woolyblast&af_web_dp=http%3A%2F%2Fgame.example";
    }

    public void clickDecrypt()
    {
        string inPart = InitYear.text + InitDay.text + InitMonth.text;
        string endPart = EndYear.text + EndDay.text + EndMonth.text;

        // Encrypting and then decrypting at once shows the plaintext clickEncrypt would encode,
        // for example mon7|25|181005|180905 for id 7 and 25 coins.
        textOutput.text = Crypto.Decrypt(Crypto.Encrypt("mon" + id.text + "|" + coins.text + "|" + inPart + "|" + endPart, CpKey), CpKey);
    }

    public bool checkDate(string initDate, string endDate)
    {
        List<string> initParts = splitByParts(initDate, 2);
        List<string> endParts = splitByParts(endDate, 2);

        // Year, month and day are combined into one number per date, and the year uses two digits
        // (Now.Year minus 2000); today must lie between start and end inclusive to return true.
        DateTime now = DateTime.Now;
        int today = (now.Year - 2000) * 10000 + now.Month * 100 + now.Day;
        int start = int.Parse(initParts[0]) * 10000 + int.Parse(initParts[2]) * 100 + int.Parse(initParts[1]);
        int end = int.Parse(endParts[0]) * 10000 + int.Parse(endParts[2]) * 100 + int.Parse(endParts[1]);
        if (today >= start && today <= end)
        {
            return true;
        }
        return false;
    }

    public List<string> splitByParts(string str, int numberParts)
    {
        string tempStr = string.Empty;

        List<string> part = new List<string>();
        // Cuts str into pieces of numberParts characters, so "181005" with 2 gives 18, 10, 05. A
        // short tail stays short ("12345" gives 12, 34, 5), and an empty string yields one empty
        // piece.
        for (int i = 0; i < str.Length; i++)
        {
            if (i == 0)
            {
                tempStr += str[i];
            }
            else
            {
                if (i % numberParts == 0)
                {
                    part.Add(tempStr);
                    tempStr = string.Empty + str[i];
                }
                else
                {
                    tempStr += str[i];
                }
            }
        }
        part.Add(tempStr);

        return part;
    }

    public void checkDates()
    {
        // With these arguments the start (10 May 2018) lies after the end (9 May 2018), so this
        // checkDate call returns false on any date.
        checkDate("181005", "180905");
    }
}
