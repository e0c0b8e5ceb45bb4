/*
 * Binds the strategy_provider_main_details views to a provider's main figures from any binding
 * set. Callers pass the path from their own source to an IStrategyProviderMainDetailsViewModel.
 * Path joins each detail member onto that path, so every text view binds to a full path that
 * starts at the caller's source.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// Binds the views of strategy_provider_main_details (in a list item or a details card) to a provider's main figures.
    /// </summary>
    public static class StrategyProviderMainDetailsBindings
    {
        /// <summary>
        /// Each text view is looked up inside the given view rather than the owner, so the same
        /// views can sit in a list item or in a details card.
        /// </summary>
        public static void Bind<TOwner, TSource>(BindingDescriptionSet<TOwner, TSource> set, View view,
            Expression<Func<TSource, IStrategyProviderMainDetailsViewModel>> details)
            where TOwner : class, Core.Binding.BindingContext.IBindingContextOwner
        {
            set.BindText(view.FindViewById<TextView>(Resource.Id.strategyNameTextView), Path(details, d => d.Name))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyProviderNameTextView), Path(details, d => d.ProviderName))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyRoiTextView), Path(details, d => d.AllTimeRoi))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyBalanceTextView), Path(details, d => d.Balance))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyInvestorFundsTextView), Path(details, d => d.InvestorFunds))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyFeesTextView), Path(details, d => d.Fees))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyMinInvestmentTextView), Path(details, d => d.MinInvestment))
                .BindText(view.FindViewById<TextView>(Resource.Id.strategyAccountKindTextView), Path(details, d => d.AccountKind));
        }

        /// <summary>
        /// Rebuilds the two lambdas into one: for details vm =&gt; vm.Details and member d =&gt;
        /// d.Name it yields vm =&gt; vm.Details.Name, reusing the caller's parameter. The member
        /// lambda's body must be a plain member access, or the cast to MemberExpression throws.
        /// Expression.Property also throws if that name is not a property of the details type.
        /// </summary>
        private static Expression<Func<TSource, string>> Path<TSource>(Expression<Func<TSource, IStrategyProviderMainDetailsViewModel>> details,
            Expression<Func<IStrategyProviderMainDetailsViewModel, string>> member) =>
            Expression.Lambda<Func<TSource, string>>(Expression.Property(details.Body, ((MemberExpression)member.Body).Member.Name), details.Parameters);
    }
}
