/*
 * Holds one item's input and result data as public mutable fields with no logic of its own: name
 * and number, main girder dimensions, fitting-plate sizes, two five-value force sets (LF1, LF2),
 * the ItemCon_ settings, and a grid of per-module records in KST.
 */
namespace KST3
{
    public class cl_Item_Data
    {
        public string ItemName;
        public string ItemRem;
        public int ItemNo;
        public int ItemKST; // Ist ein KST vorhanden

        // Hauptträgerdaten
        public int ItemGirderMain_ID;
        public int ItemGirderList;
        public string ItemGirderType;
        public string ItemGirderName;
        public double ItemGirder_hn;
        public double ItemGirder_h;
        public double ItemGirder_b;
        public double ItemGirder_b_req;
        public double ItemGirder_t;
        public double ItemGirder_s;
        public double ItemGirder_r;
        public double ItemGirder_u;

        // Passstücke
        public double ItemPL_h;
        public double ItemPL_b;
        public double ItemPL_t;
        public double ItemPL_dz;
        public double ItemPL_ht;
        public double ItemPL_hb;
        public int ItemPL_MatID;

        // KST-Kräfte
        public double ItemLoad_LF1_My;
        public double ItemLoad_LF1_Vz;
        public double ItemLoad_LF1_Nx;
        public double ItemLoad_LF1_Mz;
        public double ItemLoad_LF1_Vy;
        public double ItemLoad_LF2_My;
        public double ItemLoad_LF2_Vz;
        public double ItemLoad_LF2_Nx;
        public double ItemLoad_LF2_Mz;
        public double ItemLoad_LF2_Vy;

        // Konsoldaten
        public int ItemCon_auto;            // 1 - Konsolenmodell wird aus ItemGirder_hn berechnet, 0 - Konsolenmodell wird manuell gesetzt,

        public string ItemCon_Type;
        public double ItemCon_b_out;
        public double ItemCon_b_in;
        public double ItemCon_a;
        public double ItemCon_l_vMy;

        // IFC
        public int ItemCon_status; // 0 - unknown, 1 - NEW, 2 - EDIT, 3 - UNCHANGED, 4 - DELETED

        public int Item_KSTZ16;
        public int Item_KSTQ16;
        public int Item_KSTZ22;
        public int Item_KSTQ22;

        /// <summary>
        /// Array creation does not construct cl_KST_Data objects, so every cell of the 4 by 2 grid
        /// starts as null and must be assigned before its fields are read. Valid indices are 0 to 3
        /// and 0 to 1, so KST[4,0] throws IndexOutOfRangeException.
        /// </summary>
        public cl_KST_Data[,] KST = new cl_KST_Data[4, 2];

        /// <summary>
        /// Leaves numbers at 0 and strings at null; only KST is already allocated.
        /// </summary>
        public cl_Item_Data()
        {
        }
    }
}
