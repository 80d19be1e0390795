using System.Security.Permissions;

namespace Mono.Options
{
	public enum OptionValueType
	{
		None,
		Optional,
		Required,
	}

    public delegate void OptionAction<TKey, TValue> (TKey key, TValue value);
}
