/*
 * Holds one module record of geometry, position, paired _Ed and _Rd values and two pass flags as
 * public fields. Nothing here compares the _Ed and _Rd values or sets GS_OK and Mod_OK from them,
 * so the flags stay false until other code assigns them.
 */
namespace KST3
{
    public class cl_KST_Data
    {
        public string Mod_type; // DB-Name of Modul type
        public string Mod_type_alt;
        public int Mod_M;
        public double Mod_l; // Länge
        public double Mod_h; // Hoehe
        public double Mod_t; // Dicke
        public double Mod_aGS; // Abstand Gleitschiene

        // KST-Konsole-Daten
        public double Mod_X;
        public double Mod_Y;
        public double Mod_C_N_Rd;
        public double Mod_C_Z_Ed;
        public double Mod_C_V_Rd;
        public double Mod_C_V_y_Rd;
        public double Mod_C_Z_Rd;
        public double Mod_C_D_Rd;
        public double Mod_C_ZD_Ed;
        public double Mod_C_VZ_Rd;
        public double Mod_C_VD_Rd;
        public double Mod_kz;
        public double Mod_kd;
        public double Mod_dLz;
        public double Mod_dLd;

        // Gleitschienen Ausnutzung
        public double GS_N_Ed_li;
        public double GS_N_Rd_li;
        public double GS_N_Ed_re;
        public double GS_N_Rd_re;

        // Modul Ausnutzung
        public double Mod_V_y_Ed;
        public double Mod_V_y_Rd;
        public double Mod_V_z_Ed;
        public double Mod_V_z_Rd;

        // Modul + GS OK ?
        public bool GS_OK;
        public bool Mod_OK;

        /// <summary>
        /// A new instance has every double at 0, strings null and both flags false, so an unfilled
        /// record reports neither check as passed.
        /// </summary>
        public cl_KST_Data()
        {
        }
    }
}
