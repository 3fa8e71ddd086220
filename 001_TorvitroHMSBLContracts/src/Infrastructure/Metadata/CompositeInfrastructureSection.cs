/*
 * Section node holding a title, a description and child sections, which together form a tree that
 * EnumerateAll walks depth-first, placing the base output before the children. Two static helpers
 * turn a MetricsManager's child nodes into sections. BuildStatisticsGrid makes one FormSection
 * holding a three-column grid. BuildStatistics makes one FormSection per metric plus a final form
 * with a reset command. GetSectionsForMetric supplies the label fields for each metric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Metrics;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class CompositeInfrastructureSection : InfrastructureSection
	{
		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public InfrastructureSection[] Children { get; set; }

		/// <summary>
		/// First yields whatever the base enumeration returns, then recurses into each child in
		/// array order. A null Children array adds nothing.
		/// </summary>
		public override IEnumerable<InfrastructureSection> EnumerateAll()
		{
			foreach (var item in base.EnumerateAll())
				yield return item;

			if (this.Children != null)
				foreach (var it in this.Children)
					foreach (var item in it.EnumerateAll())
						yield return item;
		}

		public override string ToString()
		{
			return this.Title;
		}

		/// <summary>
		/// ToArray runs while the grid is built, so the rows are a snapshot of each metric's name,
		/// count and average time. Values are passed to GridRow in the same order as the three
		/// columns.
		/// </summary>
		public static InfrastructureSection BuildStatisticsGrid(MetricsManager metrics, string title = null)
		{
			return new FormSection
			{
				Title = title ?? "Statistics".Loc(),
				Children = new[]
				{
					new Grid.GridSection
					{
						Columns = new[] { 
							new Grid.GridColumn { Title = "Metric name".Loc(), Width = 300 }, 
							new Grid.GridColumn { Title = "A number of executions".Loc(), Width = 60 }, 
							new Grid.GridColumn { Title = "Average execution time".Loc(), Width = 180 }
						},
						Rows = metrics.Children.Select(
							m => new Grid.GridRow(m.MetricName, m.ExecutionsCount, m.AverageExecutionTime)
						).ToArray()
					}
				}
			};
		}

		/// <summary>
		/// Each metric becomes its own FormSection titled with the metric name, and the reset form
		/// comes last. Cast makes the resulting array an InfrastructureSection[] rather than a
		/// FormSection[].
		/// </summary>
		public static CompositeInfrastructureSection BuildStatistics(MetricsManager metrics, string title = null)
		{
			return new CompositeInfrastructureSection
			{
				Title = title ?? "Statistics".Loc(),
				Children = metrics.Children
					.Select(m => 
						new FormSection
						{
							Title = m.MetricName,
							Children = GetSectionsForMetric(m).ToArray()
						}
					)
					.Concat(new[] {
						new FormSection
						{
							Children = new InfrastructureSection[]
							{
								new InfrastructureCommand
								{
									// The Execute closure captures metrics, so running the command
									// clears that manager's counters and returns no result
									// section.
									Title = "Reset counters".Loc(),
									Id="BenchmarkReset",
									Execute = (r) =>
									{
										metrics.Reset();
										return null;
									}
								}
							}
						}
					})
					.Cast<InfrastructureSection>()
					.ToArray()
			};
		}

		/// <summary>
		/// Three label fields per metric use PerLine 3. Each custom key/value pair then follows as
		/// an extra label, with its value converted by Convert.ToString and PerLine left at zero.
		/// </summary>
		static IEnumerable<InfrastructureSection> GetSectionsForMetric(MetricsNode metricsNode)
		{
			yield return new FormFieldSection(new LabelSection("A number of executions".Loc(), $"{ metricsNode.ExecutionsCount }")) { PerLine = 3 };
			yield return new FormFieldSection(new LabelSection("Average execution time".Loc(), $"{ metricsNode.AverageExecutionTime }")) { PerLine = 3 };
			yield return new FormFieldSection(new LabelSection("Last execution time".Loc(), $"{ metricsNode.LastExecutionTime }")) { PerLine = 3 };

			if (metricsNode.CustomValues.Any())
			{
				foreach (var val in metricsNode.CustomValues)
				{
					yield return new FormFieldSection(new LabelSection(val.Key, Convert.ToString(val.Value)));
				}
			}
		}
	}
}
