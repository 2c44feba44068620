/*
 * A base behaviour whose check flag tracks open state: Switch toggles it, and ForceOpen and
 * ForceClose act only when it differs.
 */
namespace TORVILOR
{
	public abstract class ICheck : UnityEngine.MonoBehaviour
	{
		protected bool check;

		public virtual void Switch()
		{
			if (!check)
			{
				Open();
			}
			else
			{
				Close();
			}
			// The flag flips after Open or Close returns, so overrides still see the old state.
			check = !check;
		}

		protected virtual void Open()
		{
		}

		protected virtual void Close()
		{
		}

		public void ForceOpen()
		{
			if (!check)
			{
				Open();
				check = !check;
			}
		}

		public void ForceClose()
		{
			if (check)
			{
				Close();
				check = !check;
			}
		}
	}
}
