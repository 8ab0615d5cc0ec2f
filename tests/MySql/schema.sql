-- Test schema for the MySql vendor, loaded by run.sh as root.
CREATE DATABASE dataspot_test;
CREATE USER 'dataspot'@'127.0.0.1' IDENTIFIED BY 'dataspot';
GRANT ALL ON dataspot_test.* TO 'dataspot'@'127.0.0.1';
USE dataspot_test;

CREATE TABLE customer (
  id INT PRIMARY KEY,
  name VARCHAR(50) NOT NULL,
  notes LONGTEXT,
  email VARCHAR(100) NULL
);
CREATE TABLE orders (
  id INT PRIMARY KEY,
  customer_id INT NOT NULL,
  amount DECIMAL(10,2) NOT NULL,
  FOREIGN KEY (customer_id) REFERENCES customer (id)
);
INSERT INTO customer VALUES (1, 'Ann', 'first', 'ann@example.com'), (2, 'Bob', 'second', NULL), (3, 'Cy', NULL, 'cy@example.com');
INSERT INTO orders VALUES (10, 1, 5.00), (11, 1, 7.50), (12, 2, 9.25);
-- A table with no primary key, whose records can't be fetched by key.
CREATE TABLE visit (customer_id INT NOT NULL, visited DATE NOT NULL);
INSERT INTO visit VALUES (1, '2026-01-05');

-- Routines belong to the dataspot user, so it can read their bodies from information_schema;
-- each body holds a marker literal to search for (the client strips comments).
DELIMITER //
CREATE DEFINER = 'dataspot'@'127.0.0.1' PROCEDURE customer_orders(IN cust INT)
BEGIN
  DECLARE marker VARCHAR(20) DEFAULT 'proc_body_marker';
  SELECT id, amount FROM orders WHERE customer_id = cust ORDER BY id;
END//
CREATE DEFINER = 'dataspot'@'127.0.0.1' FUNCTION order_count(cust INT) RETURNS INT READS SQL DATA
BEGIN
  DECLARE marker VARCHAR(20) DEFAULT 'func_body_marker';
  RETURN (SELECT COUNT(*) FROM orders WHERE customer_id = cust);
END//
DELIMITER ;
