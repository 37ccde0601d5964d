/*
 * Collects a user's name, phone and language into a registration request, checks the required
 * fields locally, and sends it to the server. The result goes to a callback along with the
 * submitted details.
 */
using GarteDor.Core.Common;
using GarteDor.Core.Model;
using System;
using System.Threading.Tasks;

namespace GarteDor.Core.Business
{
	public class RegisterCell
	{
		RegistrationRequest request;

		public RegisterCell (string p_first_name, string p_last_name, string p_country_code, string p_cell, string p_language_code)
		{
			request = new RegistrationRequest ();


			request.FirstName = p_first_name;
			request.LastName = p_last_name;
			request.CountryCode = p_country_code;
			request.CellNumber = p_cell;
			request.Language = p_language_code;
		}

		/// <summary>
		/// Checks only that first name, last name and cell number are non-empty. Each out flag
		/// reports its own field, and the result is true only when all three pass. Country code and
		/// language are not checked, and a null field throws at Length.
		/// </summary>
		public bool IsValid(out bool p_first_name_valid, out bool p_last_name_valid, out bool p_cell_valid)
		{
			int l_error = 0;


			p_first_name_valid =
				p_last_name_valid =
				p_cell_valid = true;

			if (request.FirstName.Length == 0)
			{
				p_first_name_valid = false;
				l_error++;
			}

			if (request.LastName.Length == 0)
			{
				p_last_name_valid = false;
				l_error++;
			}

			if (request.CellNumber.Length == 0)
			{
				p_cell_valid = false;
				l_error++;
			}

			if(l_error==0)
				return true;

			return false;
		}

		public void Start(Action<Exception> loggerAction, Func<Task<RegistrationResponse>, string, string, string, string, int> p_callback)
		{
			MobileClientProxy l_proxy = new MobileClientProxy (loggerAction);
			// The request's country code, cell number and names go to the callback beside the
			// task, so the caller gets back what was registered.
			l_proxy.RegisterUserAsync (request).ContinueWith (t => p_callback?.Invoke 
				(t, request.CountryCode, request.CellNumber, request.FirstName, request.LastName));
		}
	}
}
