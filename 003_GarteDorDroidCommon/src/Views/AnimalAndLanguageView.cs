/*
 * A bar with two buttons tied to the current call. The animal button flips the call's animal flag.
 * The language button opens a language dialog and shows how many languages are chosen. Each change
 * is written through Operations at once, and a toast reports an update that returns zero or less.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Droid.Common.Dialogs;
using System;
using System.Text;

namespace GarteDor.Droid.Common.Views
{
	public class AnimalAndLanguageView : LinearLayout
	{
		View view;
		TextView btn_animal;
		TextView btn_language;
		Color defaultColor = Color.DarkGray;
		/// <summary>
		/// Visibility is read from the inflated layout on every access, so this reports whatever
		/// the layout or a later setter left there.
		/// </summary>
		public bool ShowLanguage
		{
			get
			{
				if (FindViewById<TextView>(Resource.Id.btn_language).Visibility == ViewStates.Visible)
					return true;
				else
					return false;
			}
			set
			{
				FindViewById<TextView>(Resource.Id.btn_language).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public bool ShowAnimal
		{
			get
			{
				if (FindViewById<TextView>(Resource.Id.btn_animal).Visibility == ViewStates.Visible)
					return true;
				else
					return false;
			}
			set
			{
				FindViewById<TextView>(Resource.Id.btn_animal).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public AnimalAndLanguageView(Context p_context) : base(p_context)
		{
			init(p_context, null);
		}

		public AnimalAndLanguageView(Context p_context, IAttributeSet p_attrs) : base(p_context, p_attrs)
		{
			init(p_context, p_attrs);
		}

		void init(Context p_context, IAttributeSet p_attrs)
		{
			LayoutInflater l_viewInflater = (LayoutInflater)p_context.GetSystemService(Context.LayoutInflaterService);
			view = l_viewInflater.Inflate(Resource.Layout.view_animal_and_language, this, true);
			var l_call = CurrentCallManager.CurrentCall;

			//animal
			btn_animal = FindViewById<TextView>(Resource.Id.btn_animal);
			// Click handlers are attached only if the button is visible when init runs. Showing it
			// later through ShowAnimal leaves it without a click action, and the language button
			// behaves the same way.
			if (ShowAnimal)
			{
				btn_animal.SetTextColor(defaultColor);
				updateAnimalButton();
				btn_animal.Click += (sender, e) =>
				{
					// The flag is flipped in memory before the update. If the update fails, the
					// toast appears but the flipped flag stays.
					l_call.HasAnimal = !l_call.HasAnimal;
					updateAnimalButton();

					if (Operations.UpdateAnimalCallInfo(l_call, l_call.HasAnimal) <= 0)
					{
						Toast.MakeText(Context, Resource.String.err_call_animal_update, ToastLength.Short).Show();
					}
				};
			}

			//language
			btn_language = FindViewById<TextView>(Resource.Id.btn_language);
			if (ShowLanguage)
			{
				var l_languages = l_call.Languages;
				// A null language list counts as zero, so the label ends in "(0)".
				int l_languagesLength = l_languages == null ? 0 : l_languages.Length;
				btn_language.Text = $"{Context.Resources.GetString(Resource.String.language)} ({l_languagesLength})";
				btn_language.Click += (sender, e) =>
				{
					//Open languages dialog
					new LanguagesDialog(Context, l_call, onLanguagesChange).Show();
				};
			}
		}

		void updateAnimalButton()
		{
			int resource;
			Color color;
			if (CurrentCallManager.CurrentCall.HasAnimal)
			{
				resource = Resource.Drawable.animal_yes;
				color = Color.DarkGreen;
			}
			else
			{
				resource = Resource.Drawable.animal_no;
				color = defaultColor;
			}
			btn_animal.SetCompoundDrawablesWithIntrinsicBounds(0, 0, resource, 0);
			btn_animal.SetTextColor(color);
		}

		/// <summary>
		/// The dialog calls this with the chosen ids. The label count comes from the id array
		/// length, so three ids give "(3)". The label changes only when the update returns more
		/// than zero.
		/// </summary>
		void onLanguagesChange(string[] p_languages_ids, string p_languages)
		{
			if (Operations.UpdateLanguagesCallInfo(CurrentCallManager.CurrentCall, p_languages_ids) > 0)
			{
				//Set languages
				btn_language.Text = $"{Context.Resources.GetString(Resource.String.language)} ({p_languages_ids.Length})";
			}
			else Toast.MakeText(Context, Resource.String.err_call_language_update, ToastLength.Short).Show();
		}
	}
}
