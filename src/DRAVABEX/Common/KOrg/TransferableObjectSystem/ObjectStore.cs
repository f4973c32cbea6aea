using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DRAVABEX.Common.KOrg.TransferableObjectSystem
{
	/// <summary>
	/// A store of transferable objects. After each query it hands the fetched objects to the
	/// registered business logic (ObjectStoreEvent.ResultsFetched), which sets their defaults.
	/// </summary>
	public abstract class ObjectStore
	{
		public delegate void BusinessLogicHandlerDelegate(ObjectStoreResult result, ObjectStoreEvent ev);

		public enum ObjectStoreEvent
		{
			ResultsFetched
		}

		public event BusinessLogicHandlerDelegate BusinessLogicHandler;

		/// <summary>Objects of the type; what the parameters are depends on the store.</summary>
		public abstract ObjectStoreResult QueryTransferableObjects(string type, ArrayList parameters);

		protected ObjectStoreResult ResultsFetched(List<TransferableObject> objects)
		{
			ObjectStoreResult result = new ObjectStoreResult(objects);
			if (BusinessLogicHandler != null)
			{
				BusinessLogicHandler(result, ObjectStoreEvent.ResultsFetched);
			}
			return result;
		}
	}

	/// <summary>The objects a query fetched.</summary>
	public class ObjectStoreResult : IEnumerable
	{
		private readonly List<TransferableObject> _objects;

		internal ObjectStoreResult(List<TransferableObject> objects)
		{
			_objects = objects;
		}

		public int Count
		{
			get { return _objects.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _objects.GetEnumerator();
		}

		/// <summary>The distinct values of a property over all objects, as text.</summary>
		public IEnumerable EnumerateKeys(string property)
		{
			return _objects.Select(t => t.GetPropertyString(property)).Distinct().ToList();
		}
	}
}
