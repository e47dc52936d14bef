/*
 * Holds program-wide state as public static fields that any code reaches through My. This includes
 * helper objects left null until something assigns them, the main form, the current action and id,
 * and the medicine and panel lists. Nothing in this class assigns those fields after their
 * initializers run.
 */
using Pharma;
using Telmetec.App;
using Telmetec.Bin;
using Telmetec.Ini;
using Telmetec.Notify;
using Telmetec.Shell.FileAssociation;
using Telmetec.xControls;
using Telmetec.Xml;
using System;
using System.Collections.Generic;

#pragma warning disable IDE0079
#pragma warning disable IDE0060
#pragma warning disable IDE1006
#pragma warning disable IDE0044
#pragma warning disable IDE0052

namespace Globals
{
    public class My
    {
        public const string c_sProgramName = "PharmaDoc";

        // NOTIFY
        public static cls_Notify_Bool bSaveData;

        public static FileAssociation FAshell;

        // --------------------------
        // Objects Class
        public static cls_APP App = null;
        public static cls_BIN binData = null;
        public static cls_XML xmlData = null;
        public static cls_INI Ini = null;

        // ------------------------------
        // APP 

        public static string sIni = "";

        public static string sIni_FileOpen = "";
        public static string sIni_SendTo = "";
        public static string sIni_SendOrdonnance = "";
        public static string sIni_SendPharmacie = "";


        // FORM
        public static frm_Main frmMain = new frm_Main();

        // --------------------------
        //! FORM IS CLOSED

        public static bool bFormClose = false;

        // ACTION and ID
        public static string sCurrent_Action = "";
        public static string sCurrent_ID = "";

        // Stock Medicamenrs
        public static IList<cls_Médicaments> liste_Médicaments = null;

        // xPanel
        public static IList<xPanel> liste_xPanel = null;

        public static cls_Médicaments Médicament = null;
        public static cls_Médicaments Médicament_Edit = null;

        // DATA
        public static bool bDataIsCommande = false;

        /// <summary>
        /// Marked [Serializable] so that a BinaryFormatter, such as the one in cls_BIN, can write
        /// it. Its string fields start as empty strings rather than null, bOrdonnance starts false,
        /// and the quantity is kept as text, not as a number.
        /// </summary>
        [Serializable]
        public class cls_Médicaments
        {
            public bool bOrdonnance;
            public string sID = "";
            public string sNom = "";
            public string sInfo = "";
            public string sQuantité = "";
        }

    } // Class My


} // namespace Globals
