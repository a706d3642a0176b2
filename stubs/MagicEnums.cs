// Stand-in for the CodeChops.MagicEnums package, which no registry here serves: only the members
// that CodeChops.LightResources calls.
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CodeChops.MagicEnums.Core;

namespace CodeChops.MagicEnums.Core
{
	/// <summary>
	/// A member of an enum: its name and its value.
	/// </summary>
	public interface IMember<out TValue>
	{
		string Name { get; }
		TValue Value { get; }
	}

	/// <summary>
	/// A member of an enum with values of <typeparamref name="TValue"/>.
	/// </summary>
	public interface IMagicEnum<out TValue>
	{
	}

	/// <summary>
	/// The static lookups of an enum type.
	/// </summary>
	public interface IMagicEnumCore<TSelf, TValue>
	{
		static abstract IEnumerable<TSelf> GetMembers();

		static abstract bool TryGetSingleMember(string name, [NotNullWhen(true)] out TSelf? member);
	}

	/// <summary>
	/// An enum is a record type whose members are its instances, each with a unique name and a value.
	/// The members are kept per enum type, in the order in which they were created.
	/// </summary>
	public abstract record MagicEnumCore<TSelf, TValue> : IMagicEnumCore<TSelf, TValue>, IMagicEnum<TValue>, IMember<TValue>
		where TSelf : MagicEnumCore<TSelf, TValue>
	{
		private static readonly List<TSelf> Members = [];

		/// <summary>
		/// Runs the static initialization of the enum type and of its bases, which create the
		/// members that they declare, before anything is looked up.
		/// </summary>
		static MagicEnumCore()
		{
			for (var type = typeof(TSelf); type != typeof(MagicEnumCore<TSelf, TValue>); type = type.BaseType!)
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		}

		public string Name { get; private set; } = null!;
		public TValue Value { get; private set; } = default!;

		/// <exception cref="ArgumentException">A member with the same name exists.</exception>
		protected static TSelf CreateMember(TValue value, Func<TSelf>? memberCreator = null, [CallerMemberName] string? name = null)
		{
			ArgumentNullException.ThrowIfNull(name);
			lock (Members)
			{
				if (TryGetSingleMember(name, out _))
					throw new ArgumentException($"A member named {name} exists already in {typeof(TSelf).Name}.", nameof(name));

				MagicEnumCore<TSelf, TValue> member = memberCreator?.Invoke() ?? (TSelf)Activator.CreateInstance(typeof(TSelf), nonPublic: true)!;
				member.Name = name;
				member.Value = value;
				Members.Add((TSelf)member);
				return (TSelf)member;
			}
		}

		/// <summary>
		/// Gives the member with this name, created first where there is none.
		/// </summary>
		protected static TSelf GetOrCreateMember(string? name, TValue value, Func<TSelf>? memberCreator = null)
		{
			lock (Members)
				return TryGetSingleMember(name!, out var member) ? member : CreateMember(value, memberCreator, name);
		}

		public static bool TryGetSingleMember(string name, [NotNullWhen(true)] out TSelf? member)
		{
			member = Members.Find(candidate => candidate.Name == name);
			return member is not null;
		}

		public static int GetMemberCount() => Members.Count;

		public static int GetUniqueValueCount() => Members.Select(member => member.Value).Distinct().Count();

		public static IEnumerable<TSelf> GetMembers() => Members;

		public static IEnumerable<TValue> GetValues() => Members.Select(member => member.Value);

		public static IEnumerable<TSelf> GetMembers(TValue value) => Members.Where(member => EqualityComparer<TValue>.Default.Equals(member.Value, value));
	}
}

namespace CodeChops.MagicEnums
{
	/// <summary>
	/// An enum with string values; a member converts to its value.
	/// </summary>
	public abstract record MagicStringEnum<TSelf> : MagicEnumCore<TSelf, string>
		where TSelf : MagicStringEnum<TSelf>
	{
		public static implicit operator string(MagicStringEnum<TSelf> member) => member.Value;
	}

	/// <summary>
	/// An enum with values of any type.
	/// </summary>
	public abstract record MagicCustomEnum<TSelf, TValue> : MagicEnumCore<TSelf, TValue>
		where TSelf : MagicCustomEnum<TSelf, TValue>
	{
	}
}
