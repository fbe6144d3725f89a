namespace SIR
{
    partial class MainForm
    {
        private System.Windows.Forms.TabPage CurrentInspectionTabPage;
        private System.Windows.Forms.TextBox ReferenceLabel;
        private System.Windows.Forms.TextBox FindingLabel;
        private System.Windows.Forms.TextBox SubjectLabel;
        private System.Windows.Forms.TextBox RefNoLabel;
        private System.Windows.Forms.Panel InspectionsBackPanel;
        private System.Windows.Forms.Button AddRecordButton;
        private System.Windows.Forms.TextBox StatusLabel;
        private System.Windows.Forms.TextBox PriorityLabel;
        private System.Windows.Forms.TextBox ActionByLabel;
        private System.Windows.Forms.TextBox PhotoLabel;
        private System.Windows.Forms.Panel LargePhotoPanel;
        private System.Windows.Forms.DataGridView PreviousInspectionsDataGrid;
        private System.Windows.Forms.DateTimePicker DateToDateTimePicker;
        private System.Windows.Forms.DateTimePicker DateFromDateTimePicker;
        private System.Windows.Forms.Button DeleteRecordButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReferenceNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Subject;
        private System.Windows.Forms.DataGridViewTextBoxColumn Finding;
        private System.Windows.Forms.DataGridViewTextBoxColumn References;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActionBy;
        private System.Windows.Forms.DataGridViewTextBoxColumn Priority;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewButtonColumn Photo;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusId;
        private System.Windows.Forms.DataGridViewTextBoxColumn FindingRtf;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhotoFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastModified;
        private System.Windows.Forms.DataGridViewTextBoxColumn InspectionMonth;
        private System.Windows.Forms.Button PasteButton;
    }
}
