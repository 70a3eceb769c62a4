/*
 * Wires a control's event to Command through reflection. OnAttachedTo looks up the event by name
 * on the control's runtime type, wraps OnEvent in a delegate of that event's own handler type, and
 * subscribes it. OnDetachingFrom later removes that same delegate. EventName must be set before
 * the behavior is attached, because the lookup runs only then; an unknown name throws
 * ArgumentException. The binding context follows the control through BindingContextChanged.
 */
using System.Reflection;
using System.Windows.Input;

namespace LanreVik.Behaviors
{
	/// <summary>
	/// Runs Command when the control raises the event named by EventName. The command gets the
	/// event's arguments, or what Converter makes of them. The behavior takes the control's
	/// binding context, so Command binds to the page's view model.
	/// </summary>
	public class EventToCommandBehavior : Behavior<View>
	{
		public static readonly BindableProperty EventNameProperty =
			BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

		public static readonly BindableProperty CommandProperty =
			BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

		public string EventName
		{
			get => (string)GetValue(EventNameProperty);
			set => SetValue(EventNameProperty, value);
		}

		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public IValueConverter Converter { get; set; }

		private View view;
		private EventInfo eventInfo;
		/// <summary>
		/// Kept so that detaching removes the very delegate instance that was added.
		/// </summary>
		private Delegate handler;

		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);
			view = bindable;
			// Copied now because the handler below fires only on later changes.
			BindingContext = bindable.BindingContext;
			bindable.BindingContextChanged += OnViewBindingContextChanged;

			eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
				?? throw new ArgumentException($"{bindable.GetType().Name} has no event '{EventName}'");
			var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
			// Binds OnEvent to this instance as the event's exact handler type; delegate parameter
			// contravariance lets (object, EventArgs) stand for handlers whose arguments derive
			// from EventArgs.
			handler = method.CreateDelegate(eventInfo.EventHandlerType, this);
			eventInfo.AddEventHandler(bindable, handler);
		}

		protected override void OnDetachingFrom(View bindable)
		{
			eventInfo?.RemoveEventHandler(bindable, handler);
			bindable.BindingContextChanged -= OnViewBindingContextChanged;
			view = null;
			base.OnDetachingFrom(bindable);
		}

		private void OnViewBindingContextChanged(object sender, EventArgs e)
		{
			BindingContext = view?.BindingContext;
		}

		private void OnEvent(object sender, EventArgs eventArgs)
		{
			var parameter = Converter != null
				? Converter.Convert(eventArgs, typeof(object), null, System.Globalization.CultureInfo.CurrentUICulture)
				: eventArgs;

			// A null Command, or CanExecute returning false, means the event is ignored.
			if (Command?.CanExecute(parameter) == true)
			{
				Command.Execute(parameter);
			}
		}
	}
}
