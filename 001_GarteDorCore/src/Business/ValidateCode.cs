using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class ValidateCode
	{
		private const int codeLength = 4;

		VerifyCellNumberRequest request;
		
		public ValidateCode (string p_country_code, string p_cell, 
		                     string p_registration_uid,
		                     string p_code, string p_language_code)
		{
#if __ANDROID__
			var l_os = "Android";
#else
			var l_os = "iOS";
#endif
			request = new VerifyCellNumberRequest ();

			request.CountryCode = p_country_code;
			request.CellNumber = p_cell;
			request.RegistrationUID = p_registration_uid;
			request.VerificationCode = p_code;
			request.Os = l_os;
			request.LanguageCode = p_language_code;			
		}

		public bool IsValid(out bool p_country_code_valid, 
		                    out bool p_cell_valid, 
		                    out bool p_code_valid)
		{
			int l_errors = 0;

			p_country_code_valid = 
			    p_cell_valid = 
				p_code_valid = true;

			if (string.IsNullOrEmpty (request.CountryCode))
			{
				p_country_code_valid = false;
				l_errors++;
			}

			if (string.IsNullOrEmpty (request.CellNumber))
			{
				p_cell_valid = false;
				l_errors++;
			}

			if (request.VerificationCode.Length != codeLength)
			{
				p_code_valid = false;
				l_errors++;
			}

				   
			if (l_errors > 0)
            {
				return false;
            }

			return true;
		}

		public void Start(Action<Exception> loggerAction, Func<Task<VerifyCellNumberResponse>, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);

			l_proxy.VerifyCellNumberAsync (request).ContinueWith(t => p_callback?.Invoke(t));
		}


	}
}
