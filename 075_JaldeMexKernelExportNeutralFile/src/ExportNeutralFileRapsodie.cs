using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Resources;
using ElectricalNetwork = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork;

namespace JaldeMex.Kernel.ExportNeutralFile
{
	public sealed class ExportNeutralFileRapsodie : ExporterNeutralFile
	{
		private readonly List<Dictionary<string, EcdLineItem>> ecdData = new List<Dictionary<string, EcdLineItem>>();

		public ExportNeutralFileRapsodie(ElectricalNetwork currentElectricalNetwork,
			ElectricalProject electricalProjectToExport, NetworkCalculationController networkCalculationController,
			List<string> ecdLineList) : base(
			currentElectricalNetwork, electricalProjectToExport, networkCalculationController)
		{
			var EcdLineItemList = BuildEcdLineItemList(ecdLineList);
			ecdData = BuildEcdData(EcdLineItemList);
		}

		public ExportNeutralFileRapsodie(ElectricalNetwork currentElectricalNetwork,
			ElectricalProject electricalProjectToExport, NetworkCalculationController networkCalculationController,
			Dictionary<string, List<string>> ecdSwitchboardLineList) : base(currentElectricalNetwork,
			electricalProjectToExport, networkCalculationController)
		{
			// Each switchboard's lines are grouped on their own, so item numbers only need to be
			// unique within one switchboard.
			foreach (var line in ecdSwitchboardLineList)
			{
				var EcdLineItemList = BuildEcdLineItemList(line.Value);
				ecdData.AddRange(BuildEcdData(EcdLineItemList));
			}

			// Renumbers every group's TYPE key from 1 in list order, so product ids stay unique
			// after switchboards are merged; each group must hold a TYPE entry.
			for (var i = 0; i < ecdData.Count; i++)
				ecdData[i]["TYPE"].Key = $"{i + 1}";
		}

		private bool IsContactorBlock(FunctionalBlockTypeEnumeration fb)
		{
			// Matches on the enum name text, so any block type whose name contains MotorLoad or
			// LightingLoad counts.
			if (fb.ToString().Contains("MotorLoad") || fb.ToString().Contains("LightingLoad"))
				return true;
			return false;
		}

		protected override bool IsConnectMotorContactApplicable(Connection connection,
			Dictionary<ElectricalNetworkComponent, List<ElectricalComponent>> compList)
		{
			// A contactor applies only from a cable into a breaker that maps to more than one
			// component; ContainsKey guards the indexer.
			if (IsContactorBlock(connection.InputTerminal.OwnerFunctionalBlock.BlockType) &&
			    connection.NetworkComponentInput is NetCable &&
			    connection.NetworkComponentOutput is NetCircuitBreaker &&
			    compList.ContainsKey(connection.NetworkComponentOutput) &&
			    compList[connection.NetworkComponentOutput].Count > 1)
				return true;
			return false;
		}

		private List<EcdLineItem> BuildEcdLineItemList(List<string> ecdLineList)
		{
			var itemList = new List<EcdLineItem>();
			foreach (var line in ecdLineList)
			{
				// Carriage returns become spaces before trimming, so CRLF input splits the same as
				// LF input.
				var strippedLine = line.Replace('\r', ' ').Trim();
				var record = strippedLine.Split('\t').ToList();
				// Lines with fewer than four tab fields are dropped silently; a fifth field, if
				// present, is the component id.
				if (record.Count >= 4)
				{
					var item = new EcdLineItem(record);
					itemList.Add(item);
				}
			}

			return itemList;
		}

		private List<Dictionary<string, EcdLineItem>> BuildEcdData(List<EcdLineItem> ecdLineItemList)
		{
			var ecdDataList = new List<Dictionary<string, EcdLineItem>>();
			if (ecdLineItemList.Count <= 0)
			{
				return ecdDataList;
			}
			var idMap = ecdLineItemList.GroupBy(p => p.Key);
			foreach (var item in idMap)
			{
				var id = 0;
				// Groups whose item number is not a positive integer are skipped whole.
				if (int.TryParse(item.Key, out id) && id > 0)
				{
					//Create a new subdictionary
					var subItem = new Dictionary<string, EcdLineItem>();
					foreach (var x in item)
					{
						//Add sub dictionary with Ident as key
						if (x.Key != null && x.Key.Length > 0)
						{
							// Entries are keyed by Ident; a repeated Ident within one
							// item number throws.
							subItem.Add(x.Ident, x);
						}
						else
						{
							System.Console.WriteLine("Item discarded as it does not have valid component ID");
						}
					}

					//Add sub dictionary to ECD
					ecdDataList.Add(subItem);
				}
			}

			return ecdDataList;
		}

		private ProductComponentDescriptorCharacteristicsCharacteristic CreateCharacteristic(
			Dictionary<string, EcdLineItem> data,
			string id)
		{
			var characteristic = new ProductComponentDescriptorCharacteristicsCharacteristic();
			characteristic.Id = data[id].Val1;
			characteristic.SetValues = new ProductComponentDescriptorCharacteristicsCharacteristicSetValues();
			var value = new CsticValueDescriptor
			{
				Id = data[id].Val2
			};

			characteristic.SetValues.Value = new CsticValueDescriptor[] { value };
			return characteristic;
		}

		private ProductGenericDescriptor CreateProduct(Dictionary<string, EcdLineItem> data)
		{
			var product = new ProductGenericDescriptor();
			// Zero-pads the TYPE key to three digits, e.g. key 7 gives PG007; a non-numeric key
			// throws here.
			product.id = $"{"PG"}{int.Parse(data["TYPE"].Key).ToString("D3")}";
			// Every group reaching here needs a LOCAL entry, or the indexer throws.
			product.Name = data["LOCAL"].Val2;
			product.CompId = data["LOCAL"].CompId;
			product.Seed = new ProductGenericDescriptorSeed();
			product.Seed.Name = "Actuator";
			product.Seed.Type = "RAPSODY";
			product.Seed.GroupId = data["TYPE"].Val2;
			if (data.ContainsKey("GST_ENTR"))
			{
				product.Seed.ItemId = data["GST_ENTR"].Val2;
			}
			else
			{
				product.Seed.ItemId = "UNKNOWN";
			}

			product.Content = new ProductComponentDescriptor();
			product.Content.Characteristics = new ProductComponentDescriptorCharacteristics();

			var charactersticList = new List<ProductComponentDescriptorCharacteristicsCharacteristic>();
			foreach (var key in data.Keys)
			{
				// Every PRT_ column plus the listed characteristic columns becomes a
				// characteristic with Val1 as id and Val2 as its single value.
				if (key.StartsWith("PRT_") || ExportNeutralFileRapsodieDictionary.CharacteristicColumns.Contains(key))
				{
					charactersticList.Add(CreateCharacteristic(data, key));
				}
			}

			product.Content.Characteristics.Characteristic = charactersticList.ToArray();
			return product;
		}

		protected override ProductList ExportProducts()
		{
			var pl = base.ExportProducts();

			pl.ProductSet = new ProductListProductSet();
			var productList = new List<ProductGenericDescriptor>();
			foreach (var data in ecdData)
				if (data.Count > 0 && data.ContainsKey("GST_ENTR"))
				{
					productList.Add(CreateProduct(data));
				}

			pl.ProductSet.Product = productList.ToArray();
			var prodItemList = new List<ProdPackItem>();
			productList.ForEach(x => { prodItemList.Add(new ProdPackItem {CompID = x.CompId, ItemID = x.id}); });
			foreach (var pack in pl.ProductList1.Pack)
				if (pack.CompId != null)
				{
					// Links each pack to the first unused product with the same component id;
					// removing it means two packs sharing an id get different products.
					var prodItem = prodItemList.Find(x => x.CompID == pack.CompId);
					if (prodItem != null)
					{
						pack.Descriptor = prodItem.ItemID;
						prodItemList.Remove(prodItem);
					}
				}
			return pl;
		}
	}


	#region EcdLineItem class

	internal class EcdLineItem
	{
		public string Key { get; set; }
		public string Ident { get; set; }
		public string Val1 { get; set; }
		public string Val2 { get; set; }

		public string CompId { get; set; }

		public EcdLineItem()
		{
		}

		public EcdLineItem(List<string> data)
		{
			Key = data[0];
			Ident = data[1];
			Val1 = data[2];
			Val2 = data[3];
			CompId = data.Count > 4 ? data[4] : null;
		}
	}

	#endregion

	#region ProdPackRelation class

	internal class ProdPackRelation
	{
		private ProdPackItem Prod { get; set; }
		private ProdPackItem Pack { get; set; }
	}

	#endregion

	internal class ProdPackItem
	{
		public string CompID { get; set; }
		public string ItemID { get; set; }
	}
}
