/*
 * Edits a grid of entities whose runtime type arrives through navigation, loading them from and
 * saving them to the entity manager service agent. To sets Type, Prepare sends a find request, and
 * the FindReturn handler subscribed in Initialize fills DataModel with a typed list. Add, Update
 * and Delete only record Current in three pending lists; Valid reconciles those lists and sends
 * them in one save-all request. The SaveAllReturn handler and Cancel both clear the lists and
 * reload through Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvotra.Veldelio.UI.Commands;
using Velvotra.Veldelio.UI.ViewModels;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Presentation.Agents;
using CommonServiceLocator;
using Velvotra.Veldelio.UI.Navigations;

namespace Velvotra.Veldelio.EntitiesManagers.Presentation.ViewModels
{
    public class EntityGridViewModel: BaseViewModel
    {
        private object backup;
        private object[] entities;
        private object current;
        /// <summary>
        /// Pending changes, held as object references until Valid sends them or Cancel or a save
        /// reply clears them.
        /// </summary>
        private IList<object> deletedObject= new List<object>();
        private IList<object> updatedObject = new List<object>();
        private IList<object> insertedObject = new List<object>();
        private int initialCount = 0;

        /// <summary>
        /// The grid row that the Add, Update and Delete commands act on; each of those commands is
        /// disabled while it is null.
        /// </summary>
        public object Current
        {
            get { return current; }
            set { current = value; }
        }

        public EntityGridViewModel()
        {
            ValidCommand = new RelayCommand(new Action(Valid), CanValid);
            // Both the action and its can-execute test check Current, so overriding CanDelete
            // alone cannot enable deletion without a selected row.
            DeleteCommand = new RelayCommand(new Action(()=> { if (Current == null) return; Delete(); }), ()=>{ if (Current == null) return false; return CanDelete(); });
            CancelCommand = new RelayCommand(new Action(() => { if (Current == null) return; Cancel(); }), () => { if (Current == null) return false; return CanCancel(); });
            AddCommand = new RelayCommand(new Action(() => { if (Current == null) return; Add(); }), () => { if (Current == null) return false; return CanAdd(); });
            UpdateCommand = new RelayCommand(new Action(() => { if (Current == null) return; Update(); }), () => { if (Current == null) return false; return CanUpdate(); });
            RefreshCommand = new RelayCommand(new Action(Refresh), CanRefresh);
        }

        public ICommand ValidCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand AddCommand { get; private set; }
        public ICommand UpdateCommand { get; private set; }

        public virtual void Refresh()
        {
            Configure();
        }

        /// <summary>
        /// Enabled when at least one pending list is non-empty; CanCancel uses the same test.
        /// </summary>
        public virtual bool CanValid()
        {
            return deletedObject.Count > 0 || updatedObject.Count > 0 || insertedObject.Count > 0;
        }

        public virtual bool CanDelete()
        {
            return true;
        }

        public virtual bool CanCancel()
        {
            return deletedObject.Count > 0 || updatedObject.Count > 0 || insertedObject.Count > 0;
        }

        public virtual bool CanRefresh()
        {
            return true;
        }

        public virtual bool CanAdd()
        {
            return true;
        }

        public virtual bool CanUpdate()
        {
            return true;
        }

        public Type Type { get; set; }

        /// <summary>
        /// Sends nothing if no change is pending; otherwise one request carries all three lists,
        /// and the returned id is passed to Wait.
        /// </summary>
        public virtual void Valid()
        {
            if (insertedObject.Count == 0 && deletedObject.Count == 0 && updatedObject.Count == 0)
            {
                return;
            }
            // A deleted row wins over other pending changes: an object in deleted and updated is
            // sent only as deleted.
            foreach (var item in deletedObject)
            {
                if (insertedObject.Contains(item))
                    insertedObject.Remove(item);
                if (updatedObject.Contains(item))
                    updatedObject.Remove(item);
            }
            // An inserted row is sent whole, so its pending update is dropped. Example: A deleted
            // and updated, B inserted and updated gives deleted [A], inserted [B], updated [].
            foreach(var item in insertedObject)
            {
                if(updatedObject.Contains(item))
                    updatedObject.Remove(item);
            }
            var IServiceAgent = ServiceLocator.Current.GetInstance<IEntityManagerServiceAgent>();
            var request = new EntitiesSaveAllRequest();
            request.DeletedObjects = deletedObject.ToArray();
            request.InsertedObjects = insertedObject.ToArray();
            request.UpdatedObjects = updatedObject.ToArray();
            request.Type = Type;
            Wait(IServiceAgent.SaveAll(request));
        }

        /// <summary>
        /// Cancel drops the pending changes, then reloads through Refresh, the same path as the
        /// refresh command.
        /// </summary>
        public virtual void Cancel()
        {
            deletedObject.Clear();
            insertedObject.Clear();
            updatedObject.Clear();
            Refresh();
        }

        /// <summary>
        /// No duplicate check here or in Add, so the same row can be queued more than once; Update
        /// checks first.
        /// </summary>
        public virtual void Delete()
        {
            if(Current != null)
                deletedObject.Add(Current);
        }

        public virtual void Add()
        {
            if (Current != null)
                insertedObject.Add(Current);
        }

        public virtual void Update()
        {
            if (Current != null && !updatedObject.Contains(Current))
                updatedObject.Add(Current);
        }

        public override void Initialize()
        {
            // traitement du message venant du serveur pour les opérations sur entity manager.
            EventAggregator.GetTopic<EntityFindResponse>("topic://EntityManagerServiceAgent/FindReturn").
                Subscribe((response) =>
                    {
                        // Replies whose id Release does not accept are ignored, so the handler
                        // only acts on replies to this model's own requests.
                        if (!Release(response.Id)) return;
                        Array.ForEach(response.Dependencies, (item) => DependOn(item.Entities.ToList(), item.Name));
                        entities = response.Entities;
                        // Builds a List of the navigated Type by reflection so the grid receives a
                        // typed collection; a null Type makes MakeGenericType throw.
                        var listType = typeof(List<>);
                        var listGenericType = listType.MakeGenericType(new Type[] { Type });
                        var list = Activator.CreateInstance(listGenericType);
                        var method = list.GetType().GetMethod("Add", System.Reflection.BindingFlags.GetProperty |System.Reflection.BindingFlags.Public | 
                                                                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        foreach (var item in response.Entities)
                        {
                            method.Invoke(list, new object[] { item });
                            initialCount++;
                        }
                        // backup and DataModel refer to the same list instance.
                        backup = list;
                        DataModel = list;
                    });
            EventAggregator.GetTopic<EntitiesSaveAllResponse>("topic://EntityManagerServiceAgent/SaveAllReturn").
                Subscribe((response) =>
                {
                    // Once the save reply is accepted, the pending lists are cleared before
                    // reloading, so the fresh data starts with no queued changes.
                    if (!Release(response.Id)) return;
                    deletedObject.Clear();
                    insertedObject.Clear();
                    updatedObject.Clear();
                    Refresh();
                });
        }

        public override void Prepare()
        {
            // The request only carries the Type set in To; the results arrive later through the
            // FindReturn topic.
            var IServiceAgent = ServiceLocator.Current.GetInstance<IEntityManagerServiceAgent>();
            var request = new EntityFindRequest();
            request.Type = Type;
            Wait(IServiceAgent.Find(request));
        }

        protected override void To(NavigationContext navigationContext)
        {
            // The "as" cast leaves Type null when the parameter is not a Type.
            Type = navigationContext.Parameters["Type"] as Type;
        }
    }
}
