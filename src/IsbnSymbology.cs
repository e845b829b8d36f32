/*
 * Turns an ISBN into the twelve-digit body that the inherited EAN-13 encoding works on, and
 * reports the type as ISBN. TransformInput also rewrites the caller's string to match the
 * collection it returns, and InternalCanCode accepts only thirteen elements made of digits.
 */
using System.Collections.Specialized;

namespace ComponentAce.Barcoding
{
    internal class IsbnSymbology : Ean13Symbology
    {
        #region Implementation
        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.ISBN;
        }
        protected override StringCollection TransformInput(ref string value, SymbologyOptions symbologyOptions)
		{
			// Очищаем коллекцию от недопустимых символов и по необходимости создаём новую			
			StringCollection result = base.TransformInput(ref value, symbologyOptions);

            // Для 9- или 10-значного значения добавляем префикс 978
            if (result.Count == 10 || result.Count == 9)
            {
                // Example: the ten digits 0306406152 become 9780306406152, which is thirteen
                // elements. Nine digits become twelve, so they skip the removal below.
                result.Insert(0, "9");
                result.Insert(1, "7");
                result.Insert(2, "8");
            }

            // Удаляем последний (контрольный) символ
            if (result.Count == 13)
            {
                // Drops index 12, so any thirteen-element value, prefixed here or given that way,
                // leaves as twelve: 978030640615.
                result.RemoveAt(12);
            }

            // Rebuilds the ref string from the trimmed collection, so the caller sees the digits
            // that are actually passed on.
            value = string.Empty;
            foreach (string s in result)
			{
				value += s;
			}

            return result;
		}

        protected override bool  InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
        {
			if(value.Count != 13)
			{
				return false;
			}
			foreach(string barStr in value)
			{
				foreach(char c in barStr)
				{
					if(!char.IsDigit(c))
					{
						return false;
					}
				}
			}
			return true;
        }

        #endregion
    }
}
