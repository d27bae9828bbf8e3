using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	/// <summary>
	/// One connection to the database named by a connection string. Writes need Writeable and
	/// run inside a transaction that Commit or RollBack ends; the next write starts a new one.
	/// </summary>
	public class StreamContext
	{
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private bool _Writeable = false;
		public bool Writeable { get { return _Writeable; } set { _Writeable = value; } }
		// Named values that the next QueryRows opened on this context binds.
		internal Dictionary<string, object> Parameters = new Dictionary<string, object>();

		public StreamContext(string cDbName)
		{
			// The connection string is looked up by name in the application configuration; a
			// relative data source is resolved against the application's base directory, so it
			// does not depend on the working directory.
			SqliteConnectionStringBuilder objBuilder = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings[cDbName].ConnectionString);
			if (!Path.IsPathRooted(objBuilder.DataSource))
			{
				objBuilder.DataSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, objBuilder.DataSource);
			}
			_Connection = new SqliteConnection(objBuilder.ToString());
			_Connection.Open();
		}

		internal SqliteCommand Command(string cSQL, IList<object> objValues)
		{
			SqliteCommand objCommand = _Connection.CreateCommand();
			objCommand.CommandText = cSQL;
			// Commands made while a write transaction is open are enlisted in it; otherwise this
			// is null.
			objCommand.Transaction = _Transaction;
			for (int i = 0; i < objValues.Count; i++)
			{
				// Values bind by position: the i-th value becomes @pi, matching the names
				// CriteriaRetrieve and Condition write.
				objCommand.Parameters.AddWithValue("@p" + i, objValues[i]);
			}
			return objCommand;
		}

		/// <summary>
		/// The rows of a query whose values @p0, @p1... are given in order.
		/// </summary>
		internal List<VContexts> Query(string cSQL, params object[] objValues)
		{
			List<VContexts> objRows = new List<VContexts>();
			using (SqliteCommand objCommand = Command(cSQL, objValues))
			using (SqliteDataReader objReader = objCommand.ExecuteReader())
			{
				while (objReader.Read())
				{
					VContexts objRow = new VContexts();
					for (int i = 0; i < objReader.FieldCount; i++)
					{
						// Every value, numbers and dates included, becomes text; a database null
						// becomes "", since Convert.ToString of DBNull gives an empty string.
						objRow[objReader.GetName(i)] = Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture);
					}
					objRows.Add(objRow);
				}
			}
			return objRows;
		}

		private void Execute(string cSQL, List<object> objValues)
		{
			if (!_Writeable)
			{
				throw new InvalidOperationException("StreamContext is not writeable");
			}
			if (_Transaction == null)
			{
				// The first write after a Commit or RollBack starts a new transaction; reads alone
				// never start one.
				_Transaction = _Connection.BeginTransaction();
			}
			using (SqliteCommand objCommand = Command(cSQL, objValues))
			{
				objCommand.ExecuteNonQuery();
			}
		}

		internal List<string> PrimaryKeys(string cTable)
		{
			List<string> objKeys = new List<string>();
			// pk is each column's position within the primary key, so composite keys come back in
			// key order; columns with pk 0 are not key columns.
			foreach (VContexts objRow in Query("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", cTable))
			{
				objKeys.Add(objRow["name"]);
			}
			return objKeys;
		}

		private CriteriaRetrieve KeyCriteria(EntityObject objEntity)
		{
			CriteriaRetrieve objCriteria = new CriteriaRetrieve(objEntity.GetType());
			Condition objCondition = objCriteria.NewCondition();
			foreach (string cKey in PrimaryKeys(objCriteria.TableName))
			{
				// Each key column must also be mapped on the entity, or Find throws.
				objCondition.Equals(cKey, AttributeMapping.Find(objCriteria.Mappings, cKey).GetValue(objEntity));
			}
			return objCriteria;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			List<object> objValues = new List<object>();
			string cSQL = objCriteria.Statement(objValues);
			List<T> objEntities = new List<T>();
			foreach (VContexts objRow in Query(cSQL, objValues.ToArray()))
			{
				// Created from the criteria's type rather than T, so T can be a base such as
				// EntityObject, as RetrieveEntity uses.
				T objEntity = (T)Activator.CreateInstance(objCriteria.EntityType);
				foreach (AttributeMapping objMapping in objCriteria.Mappings)
				{
					// SetValue parses the text back: dates in the stored format, ints in invariant
					// culture, "" as MinValue or 0; other types receive the string.
					objMapping.SetValue(objEntity, objRow[objMapping.ColumnName]);
				}
				// Marked Verified so a later SaveChanges updates rather than inserts.
				objEntity.Verified = true;
				objEntities.Add(objEntity);
			}
			return objEntities;
		}

		/// <summary>
		/// The first entity that the criteria finds, or null.
		/// </summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> objEntities = RetrieveEntitys<EntityObject>(objCriteria);
			// Top is not set here, so every matching row is read and only the first is kept, in
			// the criteria's OrderBy order if any.
			return objEntities.Count > 0 ? objEntities[0] : null;
		}

		/// <summary>
		/// Loads the row with the entity's primary key into it, and marks it Verified when found.
		/// </summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			CriteriaRetrieve objCriteria = KeyCriteria(objEntity);
			EntityObject objFound = RetrieveEntity(objCriteria);
			if (objFound != null)
			{
				foreach (AttributeMapping objMapping in objCriteria.Mappings)
				{
					// Copied property by property, so the caller keeps its own instance; unmapped
					// properties keep their values.
					objMapping.Property.SetValue(objEntity, objMapping.Property.GetValue(objFound, null), null);
				}
				objEntity.Verified = true;
			}
		}

		/// <summary>
		/// Updates a Verified entity's row by its key; inserts any other entity, which is then Verified.
		/// </summary>
		public void SaveChanges(EntityObject objEntity)
		{
			CriteriaRetrieve objCriteria = KeyCriteria(objEntity);
			List<object> objValues = new List<object>();
			List<string> objColumns = new List<string>();
			List<string> objParameters = new List<string>();
			foreach (AttributeMapping objMapping in objCriteria.Mappings)
			{
				objColumns.Add(objMapping.ColumnName);
				// Names follow the values as they are added: with three mappings the column values
				// are @p0, @p1, @p2.
				objParameters.Add("@p" + objValues.Count);
				objValues.Add(objMapping.GetValue(objEntity));
			}
			string cColumns = "(" + string.Join(", ", objColumns) + ")";
			string cParameters = "(" + string.Join(", ", objParameters) + ")";
			if (objEntity.Verified)
			{
				// Where continues the numbering in objValues, so in that example a single key
				// becomes @p3; SET uses SQLite's row-value form (A, B) = (@p0, @p1).
				Execute("UPDATE " + objCriteria.TableName + " SET " + cColumns + " = " + cParameters + " WHERE " + objCriteria.Where(objValues), objValues);
			}
			else
			{
				Execute("INSERT INTO " + objCriteria.TableName + " " + cColumns + " VALUES " + cParameters, objValues);
				// Set only after Execute returns, so an insert that throws leaves the entity
				// unverified.
				objEntity.Verified = true;
			}
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			CriteriaRetrieve objCriteria = KeyCriteria(objEntity);
			List<object> objValues = new List<object>();
			// objValues starts empty, so the key values bind from @p0.
			Execute("DELETE FROM " + objCriteria.TableName + " WHERE " + objCriteria.Where(objValues), objValues);
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				// Cleared so the next Execute begins a new transaction.
				_Transaction = null;
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = null;
			}
		}

		public void Close()
		{
			_Connection.Close();
		}
	}
}
