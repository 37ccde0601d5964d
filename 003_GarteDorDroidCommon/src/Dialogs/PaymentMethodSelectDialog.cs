/*
 * Shows the payment items for the call in the device's language and lets the user pick any number
 * of them, but at least one. SetupUI loads the items once into a list that the adapter and the
 * apply handler both hold, so a row tap flips IsSelected on the same objects that apply reads
 * later. Apply writes the chosen ids into the call, closes the dialog, then runs the callback.
 * Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GarteDor.Core.Business;
using GarteDor.Core.Common.Data;
using Java.Util;

namespace GarteDor.Droid.Common.Dialogs
{
    /// <summary>
    /// Lists the payment methods of the call's service with check boxes; Save writes the checked
    /// ones into the call and runs the callback. At least one must be checked.
    /// </summary>
    public class PaymentMethodSelectDialog : BaseDialog
    {
        Action callback;
        CallItem call;
        /// <summary>
        /// Set in SetupUI and read by the apply handler.
        /// </summary>
        List<PaymentItem> payments;

        public PaymentMethodSelectDialog(Context p_context, CallItem p_call, Action p_callback) :
            base(p_context, Resource.Layout.dialog_payment_select)
        {
            callback = p_callback;
            call = p_call;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetTitle(Resource.String.select_payment_types);

            base.OnCreate(savedInstanceState);
        }

        protected override void SetupUI()
        {
            payments = Operations.GetPayments(call, Locale.Default.Language);

            RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            // The adapter gets this same list instance, so row taps change the items in payments
            // directly.
            recyclerView.SetAdapter(new PaymentAdapter(payments));

            FindViewById(Resource.Id.btn_cancel).Click += delegate
            {
                Dismiss();
            };

            FindViewById(Resource.Id.btn_apply).Click += delegate
            {
                // Example: items with ids 3, 5 and 7, where 3 and 7 are checked, give [3, 7] in
                // list order.
                int[] l_ids = payments.Where(p => p.IsSelected).Select(p => p.Id).ToArray();
                if (l_ids.Length == 0)
                {
                    Toast.MakeText(Context, Resource.String.err_select_payment, ToastLength.Short).Show();
                    return;
                }

                // The call is updated before Dismiss and the callback, so the callback already
                // sees the new payment ids.
                Operations.UpdatePaymentCallInfo(call, l_ids);
                Dismiss();
                callback();
            };
        }

        /// <summary>
        /// A tap on a row turns its payment on or off.
        /// </summary>
        class PaymentAdapter : RecyclerView.Adapter
        {
            readonly List<PaymentItem> items;

            public PaymentAdapter(List<PaymentItem> p_items)
            {
                items = p_items;
            }

            public override int ItemCount
            {
                get
                {
                    return items.Count;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                PaymentView l_holder = holder as PaymentView;
                l_holder.Text.Text = items[position].Name;
                l_holder.Check.Checked = items[position].IsSelected;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View l_view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_payment, parent, false);
                PaymentView l_holder = new PaymentView(l_view);
                // The whole row takes the tap. The check box's new state comes from the rebind
                // that NotifyItemChanged triggers, not from the box itself.
                l_view.Click += delegate
                {
                    // The position is read when the tap happens, not captured when the holder is
                    // created, because the RecyclerView reuses holders for other rows.
                    int l_position = l_holder.AdapterPosition;
                    items[l_position].IsSelected = !items[l_position].IsSelected;
                    NotifyItemChanged(l_position);
                };
                return l_holder;
            }
        }

        class PaymentView : RecyclerView.ViewHolder
        {
            public TextView Text { get; private set; }
            public CheckBox Check { get; private set; }

            public PaymentView(View p_view) : base(p_view)
            {
                Text = p_view.FindViewById<TextView>(Resource.Id.txt);
                Check = p_view.FindViewById<CheckBox>(Resource.Id.chk);
            }
        }
    }
}
