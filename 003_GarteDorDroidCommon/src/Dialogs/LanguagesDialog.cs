/*
 * Presents a checklist of languages for a CallItem and returns the chosen ones. SetupUI fetches
 * the list from Operations.GetLanguages with the device language and hands it to LanguagesAdapter.
 * The adapter flips an item's IsSelected when its row is clicked and redraws rows with checkbox
 * state and text color from that flag. Apply collects the selected ids and names from the adapter,
 * passes them to the callback and closes the dialog. Clear all deselects everything in place, and
 * Cancel closes without calling back.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using Java.Util;
using System;
using System.Collections.Generic;

namespace GarteDor.Droid.Common.Dialogs
{
    public class LanguagesDialog : BaseDialog
    {
        /// <summary>
        /// Receives the selected language ids and a string of their names. It may be null, in which
        /// case Apply just closes the dialog.
        /// </summary>
        private Action<String[],String> callback;

        private LanguagesAdapter adapter;
        private CallItem call;

        public LanguagesDialog(Context p_context, CallItem p_call, Action<String[],String> p_callback) : base(p_context, Resource.Layout.dialog_languages)
        {
            callback = p_callback;
            call = p_call;
        }

        public LanguagesDialog(Context p_context, int p_theme, CallItem p_call, Action<String[],String> p_callback) : base(p_context, p_theme, Resource.Layout.dialog_languages)
        {
            callback = p_callback;
            call = p_call;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.select_languages);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            FindViewById(Resource.Id.btn_apply).Click += onApply;
            FindViewById(Resource.Id.btn_cancel).Click += onCancel;
            FindViewById(Resource.Id.btn_clear_all).Click += onClearAll;

            // The adapter works on this list directly, so selection state lives in the
            // LanguageItem objects returned here.
            List<LanguageItem> lst = Operations.GetLanguages(call, Locale.Default.Language);
            RecyclerView rv = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            adapter = new LanguagesAdapter(Context, lst);
            rv.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Vertical, false));
            rv.AddItemDecoration(new DividerItemDecoration(Context));
            // Clicking and clearing change only item states, never the item count, which is what
            // HasFixedSize declares.
            rv.HasFixedSize = true;
            rv.SetAdapter(adapter);
        }

        private void onApply(Object sender, EventArgs e)
        {
            String names;
            // With English and French selected, ids holds their two codes in list order and names
            // is "English,French,", since every name is followed by a comma. With nothing
            // selected, an empty array and an empty string are passed.
            String[] ids = adapter.GetSelectedLanguagesCodes(out names);
            if (callback != null)
                callback(ids, names);            

            Dismiss();
        }

        private void onCancel(Object sender, EventArgs e)
        {
            Dismiss();
        }

        private void onClearAll(Object sender, EventArgs e)
        {
            adapter.ClearSelection();
        }

        public class LanguagesAdapter : RecyclerView.Adapter
        {
            private List<LanguageItem> items;            

            /// <summary>
            /// Both colors are resolved from resources once, at construction, rather than on every
            /// bind.
            /// </summary>
            private Color checkedTextColor;
            private Color textColor;

            public LanguagesAdapter(Context p_context, List<LanguageItem> p_items)
            {
                items = p_items;
                checkedTextColor = new Color(ContextCompat.GetColor(p_context, Resource.Color.listSelectedItemTextColor));
                textColor = new Color(ContextCompat.GetColor(p_context, Resource.Color.listTextColor));
            }

            public override int ItemCount
            {
                get
                {
                    // A null list is shown as empty instead of throwing here.
                    int nItems = 0;
                    if (items != null)
                        nItems = items.Count;

                    return nItems;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new MyView(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_language, parent, false), OnItemClick);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                MyView myHolder = holder as MyView;
                var item = items[position];
                
                // Text color and checkbox are both set from IsSelected on every bind, because a
                // recycled row still carries the state of the item it showed before.
                if (item.IsSelected)
                {
                    myHolder.Label.SetTextColor(checkedTextColor);
                }
                else
                {
                    myHolder.Label.SetTextColor(textColor);
                }

                myHolder.Label.Text = item.Name;
                myHolder.Check.Checked = item.IsSelected;
            }

            private void OnItemClick(RecyclerView.ViewHolder viewHolder, int position)
            {
                // A click anywhere on the row flips the flag. NotifyDataSetChanged then rebinds
                // every row, which redraws the checkbox as well.
                items[position].IsSelected = !items[position].IsSelected;                
                NotifyDataSetChanged();
            }

            public void ClearSelection()
            {
                LanguageItem li;
                int nCount = 0;

                for (int i = 0; i < items.Count; i++)
                {
                    li = items[i];
                    if (li.IsSelected)
                    {
                        li.IsSelected = false;
                        nCount ++;
                    }
                }

                // The refresh is skipped when nothing was selected, since no row would change.
                if(nCount > 0)
                    NotifyDataSetChanged();
            }

            public String[] GetSelectedLanguagesCodes(out String p_names)
            {
                List<String> lst = new List<string>();
                LanguageItem li;
                p_names = "";

                for (int i = 0; i < items.Count; i++)
                {
                    li = items[i];
                    if (li.IsSelected)
                    {
                        lst.Add(li.Id);
                        p_names += li.Name + ",";
                    }
                }

                return lst.ToArray();
            }
        }

        /// <summary>
        /// Holds one row's label and checkbox, and reports clicks on the whole row view to the
        /// adapter.
        /// </summary>
        private class MyView : RecyclerView.ViewHolder
        {
            public View MainView { get; private set; }
            public TextView Label { get; private set; }
            public CheckBox Check { get; private set; }

            public MyView(View view, Action<RecyclerView.ViewHolder, int> callback) : base(view)
            {
                MainView = view;
                Label = view.FindViewById<TextView>(Resource.Id.txt);
                Check = view.FindViewById<CheckBox>(Resource.Id.chk);

                view.Click += delegate {
                    // AdapterPosition is read at click time, so the index matches the item the row
                    // shows now, not the one it showed when it was created.
                    callback(this, base.AdapterPosition);
                };
            }
        }
    }    
}
