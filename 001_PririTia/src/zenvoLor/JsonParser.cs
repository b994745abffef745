using System;
using System.Collections;
using System.Text;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// This class decodes JSON strings.
    /// Spec. details, see http://www.json.org/
    /// 
    /// JSON uses Arrays and Objects. These correspond here to the datatypes ArrayList and a dictionary.
    /// All numbers are parsed to doubles.
    /// </summary>
    public class JsonParser
    {
        /// <summary>
        /// Parses the string json into a value
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <returns>An ArrayList, a dictionary, a double, a string, null, true, or false</returns>
        public static object JsonDecode(string json)
        {
            bool success = true;
            return JsonDecode(json, ref success);
        }

        /// <summary>
        /// Parses the string json into a value; and fills 'success' with the successfullness of the parse.
        /// </summary>
        /// <param name="json">A JSON string.</param>
        /// <param name="success">Successful parse?</param>
        /// <returns>An ArrayList, a dictionary, a double, a string, null, true, or false</returns>
        public static object JsonDecode(string json, ref bool success)
        {
            // Null input returns null with success still true, the same as the literal null. Only
            // the first value is read, and any text after it is ignored.
            success = true;
            if (json != null)
            {
                char[] jsonArray = json.ToCharArray();
                int index = 0;
                return ReadValue(jsonArray, ref index, ref success);
            }
            else
                return null;
        }
        public const int TokenNone = 0;
        public const int TokenObjectStart = 1;
        public const int TokenObjectEnd = 2;
        public const int TokenArrayStart = 3;
        public const int TokenArrayEnd = 4;
        public const int TokenColon = 5;
        public const int TokenComma = 6;
        public const int TokenString = 7;
        public const int TokenNumber = 8;
        public const int TokenTrue = 9;
        public const int TokenFalse = 10;
        public const int TokenNull = 11;

        /// <summary>
        /// Initial capacity only; longer strings grow the builder.
        /// </summary>
        private const int BuilderCapacity = 2000;

        /// <summary>
        /// parse the JSON object.
        /// </summary>
        protected static OrderedJsonObject<string, object> ReadObject(char[] json, ref int index, ref bool success)
        {
            OrderedJsonObject<string, object> table = new OrderedJsonObject<string, object>();

			// Consumes the '{' that ReadValue only peeked at.
			ReadToken(json, ref index);
			bool done = false;
			while (!done)
            {
                int token = PeekToken(json, index);
                // Running out of input before '}' fails the whole parse.
                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                // Commas are skipped wherever they appear, so {,"a":1,,} parses like {"a":1}.
                if (token == TokenComma)//COMMA
                {
					ReadToken(json, ref index);
					continue;
                }
                if (token == TokenObjectEnd)//CURLY_CLOSE
                {
					ReadToken(json, ref index);
					return table;
                }

                string key = ReadString(json, ref index, ref success);
                if (!success)
                {
                    success = false;
                    return null;
                }

                token = ReadToken(json, ref index);
                if (token != TokenColon)
                {
                    success = false;
                    return null;
                }
                object value = ReadValue(json, ref index, ref success);
                if (!success)
                {
                    success = false;
                    return null;
                }

                table[key] = value;
            }

            return table;
        }

        /// <summary>
        /// Parse the ArrayList
        /// </summary>
        protected static ArrayList ReadArray(char[] json, ref int index, ref bool success)
        {
            ArrayList array = new ArrayList();

            ReadToken(json, ref index);

            bool done = false;
            while (!done)
            {
                int token = PeekToken(json, index);

                if (token == TokenNone)
                {
                    success = false;
                    return null;
                }
                // Same comma handling as ReadObject; [] gives an empty list.
                if (token == TokenComma)//COMMA
                {
                    ReadToken(json, ref index);
                    continue;
                }
                else
                {
                    if (token == TokenArrayEnd)//SQUARED CLOSED
                    {
                        ReadToken(json, ref index);
                        break;
                    }
                }

                object value = ReadValue(json, ref index, ref success);
                if (!success)
                {
                    return null;
                }
                array.Add(value);
            }
            return array;
        }

        /// <summary>
        /// Parse a particular value of the JSON structure.
        /// </summary>
        protected static object ReadValue(char[] json, ref int index, ref bool success)
        {
            // Callers must check success, because a JSON null and a failed parse both return null.
            switch (PeekToken(json, index))
			{
				case TokenString:
                    return ReadString(json, ref index, ref success);
				case TokenNumber:
                    return ReadNumber(json, ref index, ref success);
                case TokenObjectStart:
                    return ReadObject(json, ref index, ref success);
                case TokenArrayStart:
                    return ReadArray(json, ref index, ref success);
				case TokenTrue:
					ReadToken(json, ref index);
					return true;
                case TokenFalse:
					ReadToken(json, ref index);
					return false;
                case TokenNull:
					ReadToken(json, ref index);
					return null;
                case TokenNone:
                    success = false;
                    return null;
            }
			// Reached for ':', ',', '}' or ']' where a value is expected.
			success = false;
			return null;
		}

        /// <summary>
        /// Parse a string
        /// </summary>
        protected static string ReadString(char[] json, ref int index, ref bool success)
        {
            StringBuilder builder = new StringBuilder(BuilderCapacity);
			SkipWhitespace(json, ref index);
			// Consumes the opening quote unchecked; ReadValue comes here only after peeking '"'.
			char ch = json[index++];
            bool incomplete = false;
            bool done = false;
            while (!done)
            {
                if (index == json.Length)
                {
                    incomplete = true;
                    break;
                }

                ch = json[index++];
                if (ch == '"')
                {
                    done = true;
                    break;
                }
                else if (ch == '\\')
                {
                    if (index == json.Length)
                    {
                        incomplete = true;
                        break;
                    }
                    ch = json[index++];
                    // An unknown escape such as \x appends nothing, dropping both characters.
                    if (ch == '"')
					{
						builder.Append('"');
					}
					else if (ch == '\\')
					{
						builder.Append('\\');
					}
					else if (ch == '/')
					{
						builder.Append('/');
					}
					else if (ch == 'b')
					{
						builder.Append('\b');
					}
					else if (ch == 'f')
					{
						builder.Append('\f');
					}
					else if (ch == 'n')
					{
						builder.Append('\n');
					}
					else if (ch == 'r')
					{
						builder.Append('\r');
					}
					else if (ch == 't')
					{
						builder.Append('\t');
					}
					else if (ch == 'u')
					{
						// All four hex digits must remain, otherwise the string counts as
						// unterminated.
						if (json.Length - index < 4)
						{
							incomplete = true;
							break;
						}
						// A bad hex digit sets success false and returns g[315] at once.
						if (!(success = uint.TryParse(new string(json, index, 4), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out uint codePoint)))
						{
							return aeCore.g[315];
						}
                        try
                        {
                            string text = ((char)codePoint).ToString();
                            builder.Append(text);
                            index += 4;
                        }
                        catch
                        {
                            builder.Append(@"\u");
                        }
					}
				}
				else
				{
					builder.Append(ch);
				}
			}
			if (incomplete)
			{
				success = false;
				return null;
			}
			return builder.ToString();
        }

        /// <summary>
        /// Parse a number
        /// </summary>
        protected static double ReadNumber(char[] json, ref int index, ref bool success)
        {
            SkipWhitespace(json, ref index);
			// Takes the run of characters found in g[905]. For example, a number starting at index
			// 5 and last accepted at 8 gives length 4 and leaves index at 9. A failed parse
			// returns 0 with success false. As doubles, integers above 2^53 lose precision.
			int lastIndex = FindNumberEnd(json, index);
			int length = lastIndex - index + 1;
			success = double.TryParse(new string(json, index, length), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double number);
			index = lastIndex + 1;
			return number;
        }

        protected static int FindNumberEnd(char[] json, int index)
        {
			int j;
			for (j = index; j < json.Length; j++)
			{
				if (aeCore.g[905].IndexOf(json[j]) == -1)
				{
					break;
				}
			}
			// Returns the last accepted index, or index - 1 when none is accepted, so ReadNumber
			// parses an empty string and fails.
			return j - 1;
		}

        protected static void SkipWhitespace(char[] json, ref int index)
        {
            while (index < json.Length)
            {
                // Only space, tab, LF and CR count as whitespace.
                if (" \t\n\r".IndexOf(json[index]) == -1)
                {
                    break;
                }
                index++;
            }
        }

        protected static int PeekToken(char[] json, int index)
        {
            // Works on a copy, so nothing is consumed.
            int peekIndex = index;
            return ReadToken(json, ref peekIndex);
        }
        protected static int ReadToken(char[] json, ref int index)
        {
            SkipWhitespace(json, ref index);
            if (index == json.Length)
            {
                return TokenNone;
            }
            // Strings and numbers are classified by their first character only. Callers peek
            // first, so ReadString and ReadNumber still start there.
            char ch = json[index++];
            switch (ch)
            {
                case '{':
                    return TokenObjectStart;
                case '}':
                    return TokenObjectEnd;
                case '[':
                    return TokenArrayStart;
                case ']':
                    return TokenArrayEnd;
                case ',':
                    return TokenComma;
                case '"':
                    return TokenString;
                case '-':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return TokenNumber;
                case ':':
                    return TokenColon;
            }
			// Steps back so keywords match from their first letter and an unknown character leaves
			// index on it.
			index--;
            int remaining = json.Length - index;
            // Keywords match by prefix, so "truex" yields true here and the x is left for the next
            // read.
            if (remaining >= 5 && json[index] == 'f' && json[index + 1] == 'a' && json[index + 2] == 'l' && json[index + 3] == 's' && json[index + 4] == 'e')
			{
				index += 5;
				return TokenFalse;
			}
            if (remaining >= 4 && json[index] == 't' && json[index + 1] == 'r' && json[index + 2] == 'u' && json[index + 3] == 'e')
			{
				index += 4;
				return TokenTrue;
			}
            if (remaining >= 4 && json[index] == 'n' && json[index + 1] == 'u' && json[index + 2] == 'l' && json[index + 3] == 'l')
			{
				index += 4;
				return TokenNull;
			}
			return TokenNone;
		}
    }
}
