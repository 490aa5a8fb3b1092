/*
 * Grid rows of the module list pages, read only by reflection: each property is a requested field,
 * its DisplayName the column header, HiddenInGrid keeps it out of the columns. RecordPermission is
 * one employee's rights on one record.
 */
using System.ComponentModel;

namespace FenviLix.Models
{
    /// <summary>
    /// In all four row models every property is a string, so IDs, amounts and dates arrive as text
    /// and are neither typed nor formatted here.
    /// </summary>
    public class EmployeeModel
    {
        [DisplayName("Employee ID")]
        public string EmployeeID { get; set; }

        [DisplayName("Name")]
        public string FullName { get; set; }

        [DisplayName("Email")]
        public string Email { get; set; }

        [DisplayName("Department")]
        public string Department { get; set; }

        /// <summary>
        /// EmployeesGUID is still a requested field, so its value reaches the row even though
        /// HiddenInGrid keeps it out of the columns.
        /// </summary>
        [DisplayName("EmployeesGUID")]
        [FenviLix.Models.Attributes.HiddenInGrid]
        public string EmployeesGUID { get; set; }
    }

    /// <summary>
    /// PurchaseOrderModel has no HiddenInGrid property, so every one of its fields becomes a
    /// column.
    /// </summary>
    public class PurchaseOrderModel
    {
        [DisplayName("PO ID")]
        public string POID { get; set; }

        [DisplayName("PO Number")]
        public string PONumber { get; set; }

        [DisplayName("Vendor")]
        public string VendName { get; set; }

        /// <summary>
        /// The header "Status" appears in three models: on StatusName here and in
        /// SolicitationsModel, and on StatusID in RequestModel. The header alone does not tell
        /// which field a column shows.
        /// </summary>
        [DisplayName("Status")]
        public string StatusName { get; set; }

        [DisplayName("Total Amount")]
        public string TotalPOAmount { get; set; }
    }

    public class RequestModel
    {
        [DisplayName("Request ID")]
        public string RequestID { get; set; }

        [DisplayName("Title")]
        public string RequestTitle { get; set; }

        [DisplayName("Status")]
        public string StatusID { get; set; }

        [DisplayName("Amount")]
        public string RequestAmount { get; set; }

        [DisplayName("Submitted")]
        public string SubmitDate { get; set; }

        [DisplayName("Accepted")]
        public string AcceptDate { get; set; }

        [DisplayName("Record Type")]
        public string RecordType { get; set; }
    }

    public class SolicitationsModel
    {
        [DisplayName("Solicitation ID")]
        public string SolicitationID { get; set; }

        [DisplayName("Name")]
        public string SolicitationName { get; set; }

        [DisplayName("Type")]
        public string SolicitationTypeID { get; set; }

        [DisplayName("Status")]
        public string StatusName { get; set; }

        [DisplayName("Amount")]
        public string SolicitationAmount { get; set; }

        [DisplayName("Open Date")]
        public string OpenDate { get; set; }

        [DisplayName("Close Date")]
        public string CloseDate { get; set; }

        /// <summary>
        /// Like EmployeesGUID, this field is hidden from the columns but still requested.
        /// </summary>
        [DisplayName("SolicitationsGUID")]
        [FenviLix.Models.Attributes.HiddenInGrid]
        public string SolicitationsGUID { get; set; }
    }

    /// <summary>
    /// All three flags default to false, so an instance left unset has every right false.
    /// </summary>
    public class RecordPermission
    {
        public bool CanView { get; set; }
        public bool CanEdit { get; set; }
        public bool CanDel { get; set; }
    }
}
