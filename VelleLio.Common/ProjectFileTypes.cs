namespace VelleLio.Common
{
	/// <summary>
	/// Project file types
	/// </summary>
	public enum ProjectFileTypes
	{
		Undefined = 0,
		/// <summary>
		/// Members after Undefined count up from 1, so new entries belong after Custom to keep
		/// stored numbers.
		/// </summary>
		Input, // Start input file (start)
		Document, // Every line is one document 
		Delivery, // Final results without CAT specific information
		Reference,
		InstructionAttachment, // Files that are attached to instructions 
        Custom // User-defined file (project folders function)
	}
}
