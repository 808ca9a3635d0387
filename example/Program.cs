/*
 * Runs the in-process server from the console, without the shell. Each business is fetched from
 * the context by the name InProcessServer gives it and cast to its interface. Rows are then saved
 * and queried, every result is printed through Print, and the rows made are deleted. The last part
 * goes through EntityManagerService with request objects instead of a business.
 */
using System;
using System.Collections;
using System.Linq;
using NHibernate.Cfg;
using Velvotra.Veldelio.Shell;
using Velvotra.Veldelio.Commons.Types;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
using Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business;

namespace Velvotra.Veldelio.Example
{
    /// <summary>
    /// Builds the server in process from App.config, then runs each business job on rows it
    /// creates and prints what the database gives back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var server = new InProcessServer(new Configuration().Configure());

            // GetObject returns object. The name must match the one InProcessServer adds, and the
            // cast throws InvalidCastException if the object does not implement IControlBusiness.
            var controls = (IControlBusiness)server.Context.GetObject("ControlBusiness");
            var control = new Control();
            controls.SaveOrUpdate(control);
            Print("Control SaveOrUpdate, GetAll", controls.GetAll());
            controls.Delete(control);
            Print("Control Delete, GetAll", controls.GetAll());

            var outputs = (IOutputBusiness)server.Context.GetObject("OutputBusiness");
            var output = outputs.SaveOrUpdate(new Output { Enable = true, RemainingProxies = 5 });
            Print("Output SaveOrUpdate, GetAll", outputs.GetAll());
            // GetAll is printed before and after Initialize, so the two lists show what Initialize
            // changed on the saved output.
            outputs.Initialize();
            Print("Output Initialize, GetAll", outputs.GetAll());
            outputs.Delete(output);

            var filters = (IProxyFilterBusiness)server.Context.GetObject("ProxyFilterBusiness");
            // Two filters with opposite Enable values, so Find(true) and Find(false) each run with
            // one filter of either value present.
            var enabledFilter = filters.SaveOrUpdate(new ProxyFilter { Enable = true });
            var disabledFilter = filters.SaveOrUpdate(new ProxyFilter { Enable = false });
            Print("ProxyFilter Find(true)", filters.Find(true));
            Print("ProxyFilter Find(false)", filters.Find(false));
            filters.Delete(enabledFilter);
            filters.Delete(disabledFilter);
            Print("ProxyFilter Delete, GetAll", filters.GetAll());

            var sources = (IProxySourceBusiness)server.Context.GetObject("ProxySourceBusiness");
            // The two sources differ in IsLeechResult, Adress and Status, so Find, GetCount and
            // GetAvailable run with both kinds present.
            var leeched = new ProxySource { IsLeechResult = true, Adress = "leeched.example:3128", Status = SourceStatus.Active };
            var listed = new ProxySource { Adress = "list.example/proxies.txt", Status = SourceStatus.Inactive };
            sources.SaveOrUpdate(leeched);
            sources.SaveOrUpdate(listed);
            Print("ProxySource Find(true, null)", sources.Find(true, null));
            Print("ProxySource Find(false, \"list.%\")", sources.Find(false, "list.%"));
            Console.WriteLine("ProxySource GetCount: {0}, GetAvailable: {1}", sources.GetCount(), sources.GetAvailable());
            // Delete is called once with each flag: true for the leeched source, false for the
            // listed one.
            sources.Delete(leeched, true);
            Print("ProxySource Delete (stateless), GetAll", sources.GetAll());
            sources.Delete(listed, false);
            Print("ProxySource Delete, GetAll", sources.GetAll());

            var expressions = (IRegularExpressionBusiness)server.Context.GetObject("RegularExpressionBusiness");
            var expression = expressions.SaveOrUpdate(new RegularExpression());
            Print("RegularExpression SaveOrUpdate, GetAll", expressions.GetAll());
            expressions.Delete(expression);

            var rules = (IRuleBusiness)server.Context.GetObject("RuleBusiness");
            var rule = rules.SaveOrUpdate(new Rule());
            Print("Rule SaveOrUpdate, GetAll", rules.GetAll());
            rules.Delete(rule);
            Print("Rule Delete, GetAll", rules.GetAll());

            var service = server.EntityManagerService;
            var label = new InternationalizedString();
            label.SetValue("Example");
            // Save gives back a response whose Entity is cast to DomainValue; that instance is the
            // one updated below.
            var saved = (DomainValue)service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "EX", Visible = true, Label = label } }).Entity;
            Print("EntityManagerService Save, Find", service.Find(new EntityFindRequest { Type = typeof(DomainValue) }).Entities);
            // The new Code is sent only through SaveAll. There, saved is listed in UpdatedObjects,
            // beside one inserted DomainValue and an empty, not null, DeletedObjects.
            saved.Code = "EX-UPDATED";
            var saveAll = service.SaveAll(new EntitiesSaveAllRequest
            {
                Type = typeof(DomainValue),
                InsertedObjects = new object[] { new DomainValue { Code = "EX-NEW" } },
                UpdatedObjects = new object[] { saved },
                DeletedObjects = new object[0]
            });
            Print("EntityManagerService SaveAll, returned", saveAll.Entities);
            // Each entity that SaveAll returned is deleted with its own request.
            foreach (var entity in saveAll.Entities)
            {
                service.Delete(new EntityDeleteRequest { Entity = entity });
            }

            Print("EntityManagerService Delete, Find", service.Find(new EntityFindRequest { Type = typeof(DomainValue) }).Entities);
        }

        private static void Print(string job, IEnumerable rows)
        {
            // Copied to a list first, so the count can be printed before the rows.
            var list = rows.Cast<object>().ToList();
            Console.WriteLine("{0}: {1} row(s)", job, list.Count);
            foreach (var row in list)
            {
                // Each row prints as Name=value for every public property, read by reflection; a
                // null value prints as nothing after the equals sign.
                Console.WriteLine("  " + string.Join(", ", row.GetType().GetProperties().Select(g => g.Name + "=" + g.GetValue(row, null))));
            }
        }
    }
}
