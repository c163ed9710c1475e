/*
 * Exposes two static fields shared across the program: a ConnSQL object and an instrument ID
 * string.
 */
using ZL_LIS_Main;
namespace TorneBex
{
    public class ClassConnSQL
    {
        public static ConnSQL CSQL;
        public static string strInstrID;

    }
}
