/*
 * Holds project header values as public strings, ProjectDate included, stored as text.
 */
using System.Windows.Forms;

namespace KST3
{
    public class cl_Project_Data
    {
        public string ProjectName;
        public string ProjectRem;
        public string ProjectNo;
        public string ProjectUser;
        public string ProjectDate;
        public string ProjectNorm;

        public cl_Project_Data()
        {
        }
    }
}
