using System;

namespace ComponentAce.Barcoding
{
	/// <summary>
	/// Exception that occurs when barcode generating/reading error arises.
	/// </summary>
	public class BarcodeException: Exception
	{
		/// <summary>
		/// Creates an instance.
		/// </summary>
		public BarcodeException()
		{}

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="message">Exception message.</param>
		public BarcodeException(string message): base(message)
		{}

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="innerException">Inner exception.</param>
		public BarcodeException(string message, Exception innerException): base(message, innerException)
		{}
	}


	//====================================================================
	/// <summary>
	/// Exception that occurs when barcode generating/reading error arises. Contains a rule of correct barcode values
	/// for the current symbology.
	/// </summary>
	public class IncorrectBarcodeValueException : BarcodeException
	{
		/// <summary>
		/// Empty only until the constructor runs. The constructor stores whatever rule it is given,
		/// null included, and the getter returns it unchanged.
		/// </summary>
		private string _correctValueRule = string.Empty;

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="message">Exception message.</param>
		/// <param name="correctValueRule">Rule of correct barcode values for the current symbology.</param>
		public IncorrectBarcodeValueException(string message, string correctValueRule) : base(message)
		{
			// The symbologies pass GetAcceptableValuesRule() here, so the caller gets the rule
			// text along with the generic message.
			_correctValueRule = correctValueRule;
		}

		/// <summary>
		/// Gets a rule of correct barcode values for the current symbology.
		/// </summary>
		public string CorrectBarcodeValueRule
		{
			get { return _correctValueRule; }
		}
	}
}
